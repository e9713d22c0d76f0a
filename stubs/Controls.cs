// Stand-in for ArcGIS Engine's Windows Forms controls (ESRI.ArcGIS.Controls), display, commands and
// tools. The map control keeps its layers and turns mouse input into map coordinates by fitting the
// layers' full extent into the control; it draws nothing. The toolbar is an empty strip: the host's
// own commands (zoom, pan, select, add data) are not rebuilt.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.SystemUI;

namespace ESRI.ArcGIS.SystemUI
{
    public interface ICommand
    {
        void OnCreate(object Hook);
    }

    public interface ITool
    {
        void OnMouseDown(int button, int shift, int x, int y);
    }
}

namespace ESRI.ArcGIS.ADF.BaseClasses
{
    public abstract class BaseTool : ICommand, ITool
    {
        protected string m_caption;
        protected string m_category;
        protected string m_message;
        protected string m_name;
        protected string m_toolTip;

        public abstract void OnCreate(object hook);

        public virtual void OnMouseDown(int Button, int Shift, int X, int Y)
        {
        }
    }
}

namespace ESRI.ArcGIS.ADF.BaseClasses.Internal
{
    /// <summary>Holds this namespace, which the tools import; nothing in it is called.</summary>
    internal static class NamespaceHolder
    {
    }
}

namespace ESRI.ArcGIS.ADF.CATIDs
{
    /// <summary>Holds this namespace, which the tools import; nothing in it is called.</summary>
    internal static class NamespaceHolder
    {
    }
}

namespace ESRI.ArcGIS.Display
{
    public interface IColor
    {
    }

    public interface IRgbColor : IColor
    {
        int Red { get; set; }
        int Green { get; set; }
        int Blue { get; set; }
    }

    public class RgbColorClass : IRgbColor
    {
        public int Red { get; set; }
        public int Green { get; set; }
        public int Blue { get; set; }
    }

    public interface ISymbol
    {
    }

    public interface ILineSymbol : ISymbol
    {
        double Width { get; set; }
        IColor Color { get; set; }
    }

    public class SimpleLineSymbolClass : ILineSymbol
    {
        public double Width { get; set; }
        public IColor Color { get; set; }
    }

    public enum esriSimpleFillStyle
    {
        esriSFSDiagonalCross = 7
    }

    public interface ISimpleFillSymbol : ISymbol
    {
        IColor Color { get; set; }
        esriSimpleFillStyle Style { get; set; }
    }

    public class SimpleFillSymbolClass : ISimpleFillSymbol
    {
        public IColor Color { get; set; }
        public esriSimpleFillStyle Style { get; set; }
    }

    public interface ITextSymbol : ISymbol
    {
    }

    public interface INewLineFeedback
    {
    }

    public enum esriScreenCache
    {
        esriNoScreenCache = -1
    }

    public interface IScreenDisplay
    {
        int hDC { get; }
        void StartDrawing(int hDC, short cacheID);
        void SetSymbol(ISymbol sym);
        void DrawPolyline(IGeometry Polyline);
        void DrawPolygon(IGeometry Polygon);
        void FinishDrawing();
    }

    /// <summary>The screen of a map control; the renderer is not rebuilt, so drawing calls draw nothing.</summary>
    internal class ScreenDisplay : IScreenDisplay
    {
        internal readonly AxMapControl Control;

        internal ScreenDisplay(AxMapControl control)
        {
            Control = control;
        }

        /// <summary>
        /// This is always 0 here and the drawing calls below are empty. ArcGIS gives the display's
        /// device context handle, to be passed to StartDrawing.
        /// </summary>
        public int hDC { get { return 0; } }
        public void StartDrawing(int hDC, short cacheID) { }
        public void SetSymbol(ISymbol sym) { }
        public void DrawPolyline(IGeometry Polyline) { }
        public void DrawPolygon(IGeometry Polygon) { }
        public void FinishDrawing() { }
    }

    public interface IRubberBand
    {
        IGeometry TrackNew(IScreenDisplay ScreenDisplay, ISymbol symbol);
    }

    /// <summary>Points tracked on a map control: from the mouse down that started it, each click adds one; a double click ends.</summary>
    internal class RubberBand
    {
        internal readonly List<double[]> Points = new List<double[]>();
        internal bool Done;

        /// <summary>
        /// The symbol given to TrackNew never reaches here, so nothing is drawn while the user
        /// clicks. ArcGIS draws the shape with that symbol as it is tracked.
        /// </summary>
        internal static List<double[]> Track(IScreenDisplay screenDisplay)
        {
            AxMapControl control = ((ScreenDisplay)screenDisplay).Control;
            RubberBand band = new RubberBand();
            band.Points.Add(control.LastMouseDown);
            control.Tracking = band;
            while (!band.Done)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            control.Tracking = null;
            return band.Points;
        }
    }

    public class RubberLineClass : IRubberBand
    {
        public IGeometry TrackNew(IScreenDisplay ScreenDisplay, ISymbol symbol)
        {
            PolylineClass line = new PolylineClass();
            line.AddPart(RubberBand.Track(ScreenDisplay));
            return line;
        }
    }

    public class RubberPolygonClass : IRubberBand
    {
        public IGeometry TrackNew(IScreenDisplay ScreenDisplay, ISymbol symbol)
        {
            List<double[]> points = RubberBand.Track(ScreenDisplay);
            points.Add(points[0]);
            PolygonClass polygon = new PolygonClass();
            polygon.AddPart(points);
            return polygon;
        }
    }
}

namespace ESRI.ArcGIS.Controls
{
    public enum esriControlsMousePointer
    {
        esriPointerDefault = 0,
        esriPointerCrosshair = 3
    }

    public enum esriTOCControlItem
    {
        esriTOCControlItemNone = 0,
        esriTOCControlItemLayer = 2
    }

    public class IMapControlEvents2_OnMouseDownEvent
    {
        public int button, shift, x, y;
        public double mapX, mapY;

        public IMapControlEvents2_OnMouseDownEvent(int button, int shift, int x, int y, double mapX, double mapY)
        {
            this.button = button; this.shift = shift; this.x = x; this.y = y; this.mapX = mapX; this.mapY = mapY;
        }
    }

    public class IMapControlEvents2_OnMouseMoveEvent
    {
        public int button, shift, x, y;
        public double mapX, mapY;

        public IMapControlEvents2_OnMouseMoveEvent(int button, int shift, int x, int y, double mapX, double mapY)
        {
            this.button = button; this.shift = shift; this.x = x; this.y = y; this.mapX = mapX; this.mapY = mapY;
        }
    }

    public class IMapControlEvents2_OnMapReplacedEvent
    {
        public object newMap;
    }

    public class ITOCControlEvents_OnMouseDownEvent
    {
        public int button, shift, x, y;

        public ITOCControlEvents_OnMouseDownEvent(int button, int shift, int x, int y)
        {
            this.button = button; this.shift = shift; this.x = x; this.y = y;
        }
    }

    public delegate void IMapControlEvents2_Ax_OnMouseDownEventHandler(object sender, IMapControlEvents2_OnMouseDownEvent e);
    public delegate void IMapControlEvents2_Ax_OnMouseMoveEventHandler(object sender, IMapControlEvents2_OnMouseMoveEvent e);
    public delegate void IMapControlEvents2_Ax_OnMapReplacedEventHandler(object sender, IMapControlEvents2_OnMapReplacedEvent e);
    public delegate void ITOCControlEvents_Ax_OnMouseDownEventHandler(object sender, ITOCControlEvents_OnMouseDownEvent e);

    public interface IHookHelper
    {
        object Hook { get; set; }
        IActiveView ActiveView { get; }
    }

    public class HookHelperClass : IHookHelper
    {
        public object Hook { get; set; }

        public IActiveView ActiveView
        {
            // Only a map control hook yields a view, and a toolbar control hook gives null here.
            // ArcGIS's hook helper also reaches the map through a toolbar's buddy control.
            get { return Hook is AxMapControl ? ((AxMapControl)Hook).ActiveView : null; }
        }
    }

    /// <summary>A control that the designer initialises with its OcxState; mouse input reaches the ArcGIS-style events.</summary>
    public abstract class AxControl : Control, ISupportInitialize
    {
        /// <summary>
        /// The state is stored but never applied, since BeginInit and EndInit are empty. An ActiveX
        /// host restores the control's saved properties from it.
        /// </summary>
        public AxHost.State OcxState { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal static int ButtonCode(MouseButtons button)
        {
            return button == MouseButtons.Left ? 1 : button == MouseButtons.Right ? 2 : button == MouseButtons.Middle ? 4 : 0;
        }

        /// <summary>
        /// Only Shift is reported. ArcGIS also sets 2 for Ctrl and 4 for Alt, so a tool here never
        /// sees those keys.
        /// </summary>
        internal static int ShiftCode()
        {
            return (Control.ModifierKeys & Keys.Shift) != 0 ? 1 : 0;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            MouseDownAt(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            MouseMoveAt(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            MouseDoubleClickAt(e);
        }

        internal virtual void MouseDownAt(MouseEventArgs e) { }
        internal virtual void MouseMoveAt(MouseEventArgs e) { }
        internal virtual void MouseDoubleClickAt(MouseEventArgs e) { }
    }

    public class AxMapControl : AxControl
    {
        readonly Map map;
        internal double[] LastMouseDown = new double[2];
        internal RubberBand Tracking;

        public AxMapControl()
        {
            map = new Map(this);
            BackColor = Color.White;
        }

        public new event IMapControlEvents2_Ax_OnMouseDownEventHandler OnMouseDown;
        public new event IMapControlEvents2_Ax_OnMouseMoveEventHandler OnMouseMove;
#pragma warning disable CS0067 // raised when the map is replaced, which the program never does
        public event IMapControlEvents2_Ax_OnMapReplacedEventHandler OnMapReplaced;
#pragma warning restore CS0067

        public IMap Map { get { return map; } }
        public IActiveView ActiveView { get { return map; } }
        public object Object { get { return this; } }
        public int LayerCount { get { return map.LayerCount; } }
        public ITool CurrentTool { get; set; }
        /// <summary>
        /// The value is stored only and setting it does not change the cursor, as it does on the
        /// ArcGIS map control.
        /// </summary>
        public esriControlsMousePointer MousePointer { get; set; }

        /// <summary>
        /// The reference comes from the top layer, the one added last, while ArcGIS returns the
        /// map's spatial reference, set by the first layer added. With no layers this gives the
        /// unknown reference.
        /// </summary>
        public ISpatialReference SpatialReference
        {
            get { return map.LayerCount == 0 ? WktSpatialReference.Unknown : ((ESRI.ArcGIS.Geodatabase.IGeoDataset)map.get_Layer(0)).SpatialReference; }
        }

        public ILayer get_Layer(int index)
        {
            return map.get_Layer(index);
        }

        public void AddLayer(ILayer Layer)
        {
            map.AddLayer(Layer);
        }

        public void DeleteLayer(int index)
        {
            map.DeleteLayer(map.get_Layer(index));
        }

        /// <summary>The map point under a pixel: the layers' full extent is fitted, centred, into the control.</summary>
        internal double[] ToMapPoint(int x, int y)
        {
            double[] extent = map.Extent() ?? new double[] { 0, 0, ClientSize.Width, ClientSize.Height };
            double scale = Math.Max((extent[2] - extent[0]) / ClientSize.Width, (extent[3] - extent[1]) / ClientSize.Height);
            if (!(scale > 0) || double.IsInfinity(scale))
                scale = 1;
            double left = (extent[0] + extent[2] - ClientSize.Width * scale) / 2;
            double top = (extent[1] + extent[3] + ClientSize.Height * scale) / 2;
            return new[] { left + x * scale, top - y * scale };
        }

        internal override void MouseDownAt(MouseEventArgs e)
        {
            double[] point = ToMapPoint(e.X, e.Y);
            if (Tracking != null)
            {
                if (e.Button == MouseButtons.Left)
                    Tracking.Points.Add(point);
                return;
            }
            LastMouseDown = point;
            if (CurrentTool != null)
                CurrentTool.OnMouseDown(ButtonCode(e.Button), ShiftCode(), e.X, e.Y);
            if (OnMouseDown != null)
                OnMouseDown(this, new IMapControlEvents2_OnMouseDownEvent(ButtonCode(e.Button), ShiftCode(), e.X, e.Y, point[0], point[1]));
        }

        internal override void MouseDoubleClickAt(MouseEventArgs e)
        {
            if (Tracking == null)
                return;
            double[] point = ToMapPoint(e.X, e.Y);
            double[] last = Tracking.Points[Tracking.Points.Count - 1];
            if (last[0] != point[0] || last[1] != point[1])
                Tracking.Points.Add(point);
            Tracking.Done = true;
        }

        internal override void MouseMoveAt(MouseEventArgs e)
        {
            double[] point = ToMapPoint(e.X, e.Y);
            if (OnMouseMove != null)
                OnMouseMove(this, new IMapControlEvents2_OnMouseMoveEvent(ButtonCode(e.Button), ShiftCode(), e.X, e.Y, point[0], point[1]));
        }
    }

    /// <summary>Lists its buddy map's layers, one row each from the top.</summary>
    public class AxTOCControl : AxControl
    {
        const int RowHeight = 20;
        AxMapControl buddy;

        public new event ITOCControlEvents_Ax_OnMouseDownEventHandler OnMouseDown;

        public void SetBuddyControl(object buddyControl)
        {
            buddy = (AxMapControl)buddyControl;
            Invalidate();
        }

        public new void Update()
        {
            Invalidate();
        }

        /// <summary>
        /// The rows are layers only, counted from the top, with no map or legend rows as in the
        /// ArcGIS table of contents. Unk and Data are never set, and on a miss BasicMap and Layer
        /// keep the values passed in.
        /// </summary>
        public void HitTest(int X, int Y, ref esriTOCControlItem ItemType, ref IBasicMap BasicMap, ref ILayer Layer, ref object Unk, ref object Data)
        {
            int index = Y / RowHeight;
            if (buddy == null || Y < 0 || index >= buddy.LayerCount)
            {
                ItemType = esriTOCControlItem.esriTOCControlItemNone;
                return;
            }
            ItemType = esriTOCControlItem.esriTOCControlItemLayer;
            BasicMap = buddy.Map;
            Layer = buddy.get_Layer(index);
        }

        internal override void MouseDownAt(MouseEventArgs e)
        {
            if (OnMouseDown != null)
                OnMouseDown(this, new ITOCControlEvents_OnMouseDownEvent(ButtonCode(e.Button), ShiftCode(), e.X, e.Y));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int i = 0; buddy != null && i < buddy.LayerCount; i++)
                e.Graphics.DrawString(buddy.get_Layer(i).Name, Font, Brushes.Black, 2, i * RowHeight + 2);
        }
    }

    /// <summary>The toolbar: an empty strip, since the host's own commands are not rebuilt.</summary>
    public class AxToolbarControl : AxControl
    {
    }
}
