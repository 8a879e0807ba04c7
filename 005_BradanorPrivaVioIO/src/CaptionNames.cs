namespace Bradanor.PrivaVio.IO
{
	public enum XmlAttributes : int
	{
		InterfaceFile = 0,
		Value,
		Caption,
		CaptionHint,
		Width,
		Height,
		Location,
		NormalBitmap,
		ActiveBitmap,
		PressedBitmap,
		DisabledBitmap,
		SelectedBitmap,
		ButtonHeight,
		ButtonWidth,
		Font,
		StartColor,
		EndColor,
		Color,
		ActiveColor,
		NormalColor,
		TextColor,
		ID,
		Visibility,
		InitDir,
		Filename,
	}
	
	public enum PrintXmlNodes: int
	{
		NewBtn,
		LoadBtn,
		SaveBtn,
		OptionsBtn,
		ExitBtn
	}

}
