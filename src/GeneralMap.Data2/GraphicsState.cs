using System;
using System.Drawing;

namespace GeneralMap.Data2
{
    /// <summary>
    /// The view: its scale, the map coordinates of its top-left corner and the last mouse place.
    /// </summary>
    public class GraphicsState
    {
        private const double ZoomFactor = 1.25;

        /// <summary>
        /// Ground units per screen pixel.
        /// </summary>
        public double Scale { get; set; }

        /// <summary>
        /// Screen pixels per millimetre, 96 dpi until InitG.
        /// </summary>
        public double PixelPerMm { get; private set; }

        public double CenterX { get; set; }
        public double CenterY { get; set; }
        public double DefscaleX { get; set; }
        public double DefscaleY { get; set; }
        public double DefCenterX { get; set; }
        public double DefCenterY { get; set; }
        public int Mousex { get; set; }
        public int Mousey { get; set; }
        public bool ShowOne { get; set; }

        public GraphicsState()
        {
            PixelPerMm = 96 / 25.4;
        }

        /// <summary>
        /// Takes the screen resolution from g: axis 1 its DpiX, axis 2 its DpiY.
        /// </summary>
        public void InitG(Graphics g, int axis)
        {
            PixelPerMm = (axis == 1 ? g.DpiX : g.DpiY) / 25.4;
        }

        /// <summary>
        /// The screen point of a vertex; map Y grows up, screen Y down.
        /// </summary>
        public PointF GetPoint(Vertex vertex, int bottomRow)
        {
            return new PointF((float)((vertex.X - CenterX) / Scale), (float)((CenterY - vertex.Y) / Scale));
        }

        /// <summary>
        /// -1 zooms in, 1 zooms out, 0 leaves the scale; the map point at the middle of the
        /// width x height box stays there.
        /// </summary>
        public void Zoom(int direction, int width, int height)
        {
            double middleX = CenterX + width / 2.0 * Scale;
            double middleY = CenterY - height / 2.0 * Scale;
            Scale *= Math.Pow(ZoomFactor, direction);
            CenterX = middleX - width / 2.0 * Scale;
            CenterY = middleY + height / 2.0 * Scale;
        }
    }
}
