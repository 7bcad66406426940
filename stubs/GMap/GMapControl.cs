// Stand-in for the GMap.NET map control (GMap.NET.Core and GMap.NET.WindowsForms), with only the
// types and members Balloon Finder uses. It loads no tiles: it fills the map with EmptyTileColor
// and draws each overlay's markers at their Web-Mercator place (256-pixel tiles) around Position
// for Zoom. A marker's ToolTipText shows while the mouse is over it.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace GMap.NET
{
    public struct PointLatLng
    {
        public PointLatLng(double lat, double lng)
        {
            Lat = lat;
            Lng = lng;
        }

        public double Lat { get; set; }
        public double Lng { get; set; }
    }

    public enum MouseWheelZoomType
    {
        MousePositionAndCenter,
        MousePositionWithoutCenter,
        ViewCenter
    }
}

namespace GMap.NET.MapProviders
{
    public class GMapProvider
    {
        public GMapProvider(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public static class GMapProviders
    {
        public static readonly GMapProvider OpenStreetMap = new GMapProvider("OpenStreetMap");
    }
}

namespace GMap.NET.WindowsForms
{
    public enum HelperLineOptions
    {
        DontShow,
        ShowAlways,
        ShowOnModifierKey
    }

    public enum ScaleModes
    {
        Integer,
        Fractional
    }

    public abstract class GMapMarker
    {
        private PointLatLng m_position;

        protected GMapMarker(PointLatLng pos)
        {
            m_position = pos;
        }

        public GMapOverlay Overlay { get; internal set; }
        public string ToolTipText { get; set; }
        public Point Offset { get; set; }
        public Size Size { get; set; }

        public PointLatLng Position
        {
            get { return m_position; }
            set
            {
                m_position = value;
                if (Overlay != null) Overlay.Refresh();
            }
        }

        public abstract void OnRender(Graphics g, Point local);
    }

    public class GMapOverlay
    {
        public GMapOverlay(string id)
        {
            Id = id;
            Markers = new ObservableCollection<GMapMarker>();
            Markers.CollectionChanged += (s, e) =>
            {
                foreach (GMapMarker m in Markers) m.Overlay = this;
                Refresh();
            };
        }

        public string Id { get; private set; }
        public ObservableCollection<GMapMarker> Markers { get; private set; }
        public GMapControl Control { get; internal set; }

        public void Clear()
        {
            Markers.Clear();
        }

        internal void Refresh()
        {
            if (Control != null) Control.Invalidate();
        }
    }

    public class GMapControl : UserControl
    {
        private const double TILE_SIZE = 256;
        private PointLatLng m_position;
        private double m_zoom;
        private Point m_dragStart;
        private PointLatLng m_dragStartPosition;
        private GMapMarker m_hoverMarker;

        public GMapControl()
        {
            DoubleBuffered = true;
            Overlays = new ObservableCollection<GMapOverlay>();
            Overlays.CollectionChanged += (s, e) =>
            {
                foreach (GMapOverlay o in Overlays) o.Control = this;
                Invalidate();
            };
            EmptyTileColor = Color.Navy;
            DragButton = MouseButtons.Right;
            MinZoom = 2;
            MaxZoom = 2;
        }

        public ObservableCollection<GMapOverlay> Overlays { get; private set; }
        /// <summary>
        /// MapProvider, CacheLocation, Bearing, GrayScaleMode, NegativeMode and the other display
        /// settings below are only stored here. GMap.NET uses them to choose, cache and draw its
        /// tiles.
        /// </summary>
        public MapProviders.GMapProvider MapProvider { get; set; }
        public string CacheLocation { get; set; }
        public int MinZoom { get; set; }
        public int MaxZoom { get; set; }
        public MouseButtons DragButton { get; set; }
        public bool CanDragMap { get; set; }
        public bool MouseWheelZoomEnabled { get; set; }
        public MouseWheelZoomType MouseWheelZoomType { get; set; }
        public Color EmptyTileColor { get; set; }
        /// <summary>
        /// No centre cross is drawn here whatever ShowCenter holds, while GMap.NET draws one when
        /// it is true.
        /// </summary>
        public bool ShowCenter { get; set; }
        public bool DisableFocusOnMouseEnter { get; set; }
        public float Bearing { get; set; }
        public bool GrayScaleMode { get; set; }
        public HelperLineOptions HelperLineOption { get; set; }
        public int LevelsKeepInMemory { get; set; }
        /// <summary>
        /// Markers are drawn here even when MarkersEnabled is false, while GMap.NET then hides
        /// them.
        /// </summary>
        public bool MarkersEnabled { get; set; }
        public bool NegativeMode { get; set; }
        public bool PolygonsEnabled { get; set; }
        public int RetryLoadTile { get; set; }
        public bool RoutesEnabled { get; set; }
        public ScaleModes ScaleMode { get; set; }
        public Color SelectedAreaFillColor { get; set; }
        public bool ShowTileGridLines { get; set; }

        public PointLatLng Position
        {
            get { return m_position; }
            set
            {
                m_position = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Held between MinZoom and MaxZoom, as the real control does.
        /// </summary>
        public double Zoom
        {
            get { return m_zoom; }
            set
            {
                m_zoom = Math.Max(MinZoom, Math.Min(MaxZoom, value));
                Invalidate();
            }
        }

        /// <summary>
        /// World pixel coordinates of a point at the current zoom.
        /// </summary>
        private PointF ToWorld(PointLatLng p)
        {
            double size = TILE_SIZE * Math.Pow(2, Math.Floor(m_zoom));
            double lat = Math.Max(-85.05112878, Math.Min(85.05112878, p.Lat));
            double sinLat = Math.Sin(lat * Math.PI / 180);
            double x = (p.Lng + 180) / 360 * size;
            double y = (0.5 - Math.Log((1 + sinLat) / (1 - sinLat)) / (4 * Math.PI)) * size;
            return new PointF((float)x, (float)y);
        }

        public Point FromLatLngToLocal(PointLatLng p)
        {
            PointF world = ToWorld(p);
            PointF center = ToWorld(m_position);
            return new Point((int)Math.Round(world.X - center.X + Width / 2.0), (int)Math.Round(world.Y - center.Y + Height / 2.0));
        }

        public PointLatLng FromLocalToLatLng(int x, int y)
        {
            double size = TILE_SIZE * Math.Pow(2, Math.Floor(m_zoom));
            PointF center = ToWorld(m_position);
            double wx = center.X + x - Width / 2.0;
            double wy = center.Y + y - Height / 2.0;
            double lng = wx / size * 360 - 180;
            double n = Math.PI - 2 * Math.PI * wy / size;
            double lat = 180 / Math.PI * Math.Atan(Math.Sinh(n));
            return new PointLatLng(lat, lng);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(EmptyTileColor);
            foreach (GMapOverlay overlay in Overlays)
            {
                foreach (GMapMarker marker in overlay.Markers)
                {
                    Point local = FromLatLngToLocal(marker.Position);
                    local.Offset(marker.Offset);
                    marker.OnRender(e.Graphics, local);
                }
            }
            if (m_hoverMarker != null && !string.IsNullOrEmpty(m_hoverMarker.ToolTipText))
            {
                Point local = FromLatLngToLocal(m_hoverMarker.Position);
                SizeF textSize = e.Graphics.MeasureString(m_hoverMarker.ToolTipText, Font);
                RectangleF box = new RectangleF(local.X + 16, local.Y, textSize.Width + 6, textSize.Height + 6);
                e.Graphics.FillRectangle(Brushes.LightYellow, box);
                e.Graphics.DrawRectangle(Pens.Black, box.X, box.Y, box.Width, box.Height);
                e.Graphics.DrawString(m_hoverMarker.ToolTipText, Font, Brushes.Black, box.X + 3, box.Y + 3);
            }
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            m_dragStart = e.Location;
            m_dragStartPosition = m_position;
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (CanDragMap && e.Button == DragButton)
            {
                // The point that was under the mouse at the press stays under it.
                Point center = FromLatLngToLocal(m_dragStartPosition);
                m_position = m_dragStartPosition;
                Position = FromLocalToLatLng(center.X - (e.X - m_dragStart.X), center.Y - (e.Y - m_dragStart.Y));
            }
            GMapMarker hover = null;
            foreach (GMapOverlay overlay in Overlays)
            {
                foreach (GMapMarker marker in overlay.Markers)
                {
                    Point local = FromLatLngToLocal(marker.Position);
                    local.Offset(marker.Offset);
                    if (new Rectangle(local, marker.Size).Contains(e.Location)) hover = marker;
                }
            }
            if (hover != m_hoverMarker)
            {
                m_hoverMarker = hover;
                Invalidate();
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            m_hoverMarker = null;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (MouseWheelZoomEnabled)
            {
                // Zooms one level about the view centre whatever MouseWheelZoomType holds. In
                // GMap.NET, MousePositionAndCenter also moves the centre to the mouse.
                Zoom = Math.Floor(m_zoom) + Math.Sign(e.Delta);
            }
            base.OnMouseWheel(e);
        }
    }
}

namespace GMap.NET.WindowsForms.Markers
{
    /// <summary>
    /// A marker drawn with the bitmap it is given.
    /// </summary>
    public class GMarkerGoogle : GMapMarker
    {
        private readonly Bitmap m_bitmap;

        public GMarkerGoogle(PointLatLng p, Bitmap Bitmap) : base(p)
        {
            m_bitmap = Bitmap;
            // Offset stays at (0, 0) here, so the bitmap's top-left corner sits on Position.
            // GMap.NET's bitmap constructor sets Offset so that the bitmap's bottom centre sits
            // there instead.
            Size = Bitmap.Size;
        }

        public override void OnRender(Graphics g, Point local)
        {
            g.DrawImage(m_bitmap, local.X, local.Y, Size.Width, Size.Height);
        }
    }
}
