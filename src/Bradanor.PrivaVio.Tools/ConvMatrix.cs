/*
 * Holds a 3x3 grid of integer weights with Factor and Offset, defaulting to center 1, others 0.
 * SetAll overwrites all nine cells but leaves Factor and Offset unchanged.
 */
namespace Bradanor.PrivaVio.Tools
{
    public class ConvMatrix
    {
        public void SetAll(int nVal)
        {
            this.TopLeft = this.TopMid = this.TopRight = 
            this.MidLeft = this.Pixel = this.MidRight = 
            this.BottomLeft = this.BottomMid = this.BottomRight = nVal;
        }

        public int TopLeft = 0, TopMid = 0, TopRight = 0;
        public int MidLeft = 0, Pixel = 1, MidRight = 0;
        public int BottomLeft = 0, BottomMid = 0, BottomRight = 0;
        public int Factor = 1; 
        public int Offset = 0; 
    }
}
