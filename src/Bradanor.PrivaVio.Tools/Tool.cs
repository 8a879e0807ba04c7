/*
 * Lists the selectable tools, numbered implicitly from Zoom at 0, followed by alias names that
 * reuse existing values.
 */
namespace Bradanor.PrivaVio.Tools
{
    public enum Tool
    {
        /// <summary>
        /// Values follow declaration order, so None is 18 and ColorizerHair is 19, and inserting a
        /// member earlier shifts every later value.
        /// </summary>
        Zoom,
        LayerBind,
        Brush,
        Colorizer,
        Dyer,
        Cleaner,
        Diffuser,
        Color,
        Shiner,
        FreeFormer,
        Comb,
        Scissors,
        HairColor,
        WorkAreaBinder,
        Dropper,
        Rotator,
        Dodge,
        MakeupCleaner,
        None,
        ColorizerHair,

        // Names other versions' callers use, each pointed at the member of the same meaning.
        Nope = None,
        /// <summary>
        /// Aliases compare equal to their targets, so Tool.DEFAULT == Tool.None, and ToString on a
        /// shared value may return either name.
        /// </summary>
        DEFAULT = None,
        ParamEditor = None,
        ZOOM = Zoom,
        ROTATE = Rotator,
        Rotate = Rotator,
        ColorizeHair = ColorizerHair,
        Diffuse = Diffuser,
        Free = FreeFormer,
        Scissor = Scissors,
        BrandColorer = HairColor,
        Palette = HairColor
    }
}
