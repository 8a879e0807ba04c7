using System;
using System.Collections;
using System.Drawing;

namespace Bradanor.PrivaVio.Tools
{
    /// <summary>
    /// Класс для работы с точками для линии
    /// </summary>
    class PathPoints
    {
        private PointF[] m_points;

        public PathPoints(PointF startPoint, PointF endPoint, float step)
        {
	        // When both points are equal, the path is that single point.
	        if (startPoint.Equals(endPoint))
	        {
		        m_points = new PointF[1] { startPoint };
		        return;
	        }
	        // Растояния по x и по y
	        float deltaX = (float)(Math.Abs(endPoint.X - startPoint.X));
	        float deltaY = (float)(Math.Abs(endPoint.Y - startPoint.Y));
	        float dirStepX = 0;
	        float dirStepY = 0;

	        // В случае, когда step == 0
	        if (step == 0)
		        step = 1;

	        // Находим точки на приращение
	        float slope = deltaY / (deltaX == 0 ? 1 : deltaX);
	        if (slope < 1)
	        {
		        // Для шага на одну точку
		        float x1 = (float)step;
		        dirStepY = step * slope;
		        dirStepX = x1;
	        }
	        else
	        {
		        // Для шага на одну точку
		        float y1 = (float)step;
		        dirStepY = y1;
		        dirStepX = y1 / slope;
	        }

	        // Корректируем шаг в соответствии с направлением
	        dirStepX = Math.Sign(endPoint.X - startPoint.X) * ((deltaX > 0 && deltaX < dirStepX) ? deltaX : dirStepX);
	        dirStepY = Math.Sign(endPoint.Y - startPoint.Y) * ((deltaY > 0 && deltaY < dirStepY) ? deltaY : dirStepY);

	        // Идем в цикле до достижимости
	        float cx = startPoint.X;
	        float cy = startPoint.Y;
	        ArrayList points = new ArrayList();
	        // The loop continues until both coordinates have passed the end point. The last added
	        // point can therefore lie up to one step short of it.
	        while (IsTrueDirection(startPoint, endPoint, cx, cy))
	        {
		        if (startPoint.X == endPoint.X && startPoint.Y == endPoint.Y)
		        {
			        points.Add(new PointF(cx, cy));
			        break;
		        }
		

		        // For a vertical or horizontal line, IsTrueDirection always returns true. The
		        // walk along the axis is therefore stopped here once it reaches the end point.
		        if (startPoint.X == endPoint.X && startPoint.Y != endPoint.Y)
		        {
			        if (dirStepY > 0 ? cy >= endPoint.Y : cy <= endPoint.Y)
				        break;
		        }

		        if (startPoint.Y == endPoint.Y && startPoint.X != endPoint.X)
		        {
			        if (dirStepX > 0 ? cx >= endPoint.X : cx <= endPoint.X)
				        break;
		        }
		

		        //Добавляем точки
		        points.Add(new PointF(cx, cy));

		        cx += dirStepX;
		        cy += dirStepY;

	        }
	
	        // преобразуем в массив точек
	        m_points = (PointF[])Array.CreateInstance(typeof(PointF), points.Count);
	        points.CopyTo(m_points);
        }

        /// <summary>
        /// This is the same algorithm for integer points, and its output points are still PointF.
        /// </summary>
        public PathPoints(Point startPoint, Point endPoint, float step)
        {
	        if (startPoint.Equals(endPoint))
	        {
		        m_points = new PointF[1] { startPoint };
		        return;
	        }
	        // Растояния по x и по y
	        float deltaX = Math.Abs(endPoint.X - startPoint.X);
	        float deltaY = Math.Abs(endPoint.Y - startPoint.Y);
	        float dirStepX = 0;
	        float dirStepY = 0;

	        // В случае, когда step == 0
	        if (step == 0)
		        step = 1;

	        // Находим точки на приращение
	        float slope = deltaY / (deltaX == 0 ? 1 : deltaX);
	        if (slope < 1)
	        {
		        // Для шага на одну точку
		        float x1 = (float)step;
		        dirStepY = step * slope;
		        dirStepX = x1;
	        }
	        else
	        {
		        // Для шага на одну точку
		        float y1 = (float)step;
		        dirStepY = y1;
		        dirStepX = y1 / slope;
	        }

	        // Корректируем шаг в соответствии с направлением
	        dirStepX = Math.Sign(endPoint.X - startPoint.X) * ((deltaX > 0 && deltaX < dirStepX) ? deltaX : dirStepX);
	        dirStepY = Math.Sign(endPoint.Y - startPoint.Y) * ((deltaY > 0 && deltaY < dirStepY) ? deltaY : dirStepY);

	        // Идем в цикле до достижимости
	        float cx = startPoint.X;
	        float cy = startPoint.Y;
	        ArrayList points = new ArrayList();
	        while (IsTrueDirection(startPoint, endPoint, cx, cy))
	        {
		        if (startPoint.X == endPoint.X && startPoint.Y == endPoint.Y)
		        {
			        points.Add(new PointF(cx, cy));
			        break;
		        }
		

		        if (startPoint.X == endPoint.X && startPoint.Y != endPoint.Y)
		        {
			        if (dirStepY > 0 ? cy >= endPoint.Y : cy <= endPoint.Y)
				        break;
		        }

		        if (startPoint.Y == endPoint.Y && startPoint.X != endPoint.X)
		        {
			        if (dirStepX > 0 ? cx >= endPoint.X : cx <= endPoint.X)
				        break;
		        }
		

		        //Добавляем точки
		        points.Add(new PointF(cx, cy));

		        cx += dirStepX;
		        cy += dirStepY;

	        }
	
	        // преобразуем в массив точек
	        m_points = (PointF[])Array.CreateInstance(typeof(PointF), points.Count);
	        points.CopyTo(m_points);
        }

        public PointF[] Path
        {
            get
            {
                return m_points;
            }
        }

        /// <summary>
        /// Функция, проверяющая необходимость остановки, учитывая направление
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        protected bool IsTrueDirection(PointF startPoint, PointF endPoint, float x, float y)
        {
	        bool retVal = false;
	        if (endPoint.X > startPoint.X && endPoint.Y > startPoint.Y)
	        {
		        retVal = x < endPoint.X || y < endPoint.Y;
	        }
	        else if (endPoint.X > startPoint.X && endPoint.Y < startPoint.Y)
	        {
		        retVal = x < endPoint.X || y > endPoint.Y;
	        }
	        else if (endPoint.X < startPoint.X && endPoint.Y > startPoint.Y)
	        {
		        retVal = x > endPoint.X || y < endPoint.Y;
	        }
	        else if (endPoint.X < startPoint.X && endPoint.Y < startPoint.Y)
	        {
		        retVal = x > endPoint.X || y > endPoint.Y;
	        }

	        // When start and end share an X or Y, this returns true regardless of position. The
	        // constructors handle that case by stopping the walk along the axis themselves.
	        return retVal || (startPoint.X == endPoint.X || startPoint.Y == endPoint.Y);
        }

        protected bool IsTrueDirection(Point startPoint, Point endPoint, float x, float y)
        {
	        bool retVal = false;
	        if (endPoint.X > startPoint.X && endPoint.Y > startPoint.Y)
	        {
		        retVal = x < endPoint.X || y < endPoint.Y;
	        }
	        else if (endPoint.X > startPoint.X && endPoint.Y < startPoint.Y)
	        {
		        retVal = x < endPoint.X || y > endPoint.Y;
	        }
	        else if (endPoint.X < startPoint.X && endPoint.Y > startPoint.Y)
	        {
		        retVal = x > endPoint.X || y < endPoint.Y;
	        }
	        else if (endPoint.X < startPoint.X && endPoint.Y < startPoint.Y)
	        {
		        retVal = x > endPoint.X || y > endPoint.Y;
	        }

	        return retVal || (startPoint.X == endPoint.X || startPoint.Y == endPoint.Y);
        }
    }
}
