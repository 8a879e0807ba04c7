/*
 * A two-dimensional point with double-precision X and Y coordinates.
 */
namespace Bradanor.PrivaVio.Core{
    public struct FloatPoint
    {
        public double X;
        public double Y;
    }
}
