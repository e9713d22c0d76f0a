/*
 * Lets the user sketch a polygon on the map control with the left button and shows its area in a
 * message box, while the right button drops the tool and restores the default pointer. The
 * sketched polygon is simplified, its vertex coordinates are copied into plain arrays, and these
 * are passed to Measure.getArea with projection type 1 and the central meridian parsed from the
 * constructor's string. The constructor must receive a non-null string, and OnCreate must run
 * before any click, because the mouse handler tracks and draws through the hook helper's active
 * view.
 */
using System;
using System.Windows.Forms;

using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.ADF.BaseClasses.Internal;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using System.Drawing;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Carto;
namespace ShapeMove
{
    #region ========================量测面积组件类========================
    /// <summary>
    /// 测量面积组件类
    /// </summary>
    public sealed class AreaTool : BaseTool
    {
        #region ====================声明====================
        private IHookHelper m_HookHelper =null;                 //地图Hook
        private ISimpleFillSymbol polygonSymbol; //矩形
        private frmMain frm;                                  //窗体
        private IActiveView  pActiveView;
        private Measure  oMeasure;
        double Prj = 0;
        #endregion

        #region ====================构造函数====================
        public AreaTool(frmMain form,string prj)
        {
         // A null prj makes the constructor return at once, so the symbol, the Measure instance,
         // the hook helper and the form reference stay null.
         if(prj==null)
         {
             return;
         }
         //注册信息并且初始化
         m_caption = "面积量算";
         m_category = "CustomCommands";
         m_message = "AreaTool";
         m_name = "CustomCommands_AreaTool";
         oMeasure = new Measure();
         Prj = Convert.ToDouble(prj);      
         polygonSymbol = new SimpleFillSymbolClass();
         IRgbColor color1 = new RgbColorClass();
         color1.Red = 200;
         color1.Blue = 0;
         color1.Green = 0;
         polygonSymbol.Color = color1;
         polygonSymbol.Style = esriSimpleFillStyle.esriSFSDiagonalCross;
         m_HookHelper = new HookHelperClass();
         frm = form;
         pActiveView = m_HookHelper.ActiveView;
        }
        #endregion

        #region ====================重载部分====================
        /// <summary>
        /// 加载工具栏
        /// </summary>
        /// <param name="hook">hook</param>
        public override void OnCreate(object hook)
        {
            // Binding the hook gives m_HookHelper.ActiveView the screen display that OnMouseDown
            // uses for tracking and drawing.
            m_HookHelper.Hook = hook;
        }
        /// <summary>
        /// 重载鼠标事件
        /// </summary>
        /// <param name="Button">鼠标键</param>
        /// <param name="Shift">键盘</param>
        /// <param name="X">X坐标</param>
        /// <param name="Y">Y坐标</param>
        public override void OnMouseDown(int Button, int Shift, int X, int Y)
        {
            if (Button == 1)//在地图上单击左键
            {
               double Area=0.0;
               frm.mapcon.MousePointer = esriControlsMousePointer.esriPointerCrosshair;//设置十字光标

                IRubberBand rubberPolygon = new RubberPolygonClass();

                //1.声明一个新的多边形（输入一个几何图形）
                IGeometry geometry = rubberPolygon.TrackNew(m_HookHelper.ActiveView.ScreenDisplay, polygonSymbol as ISymbol);
                // A null result from TrackNew ends the click without drawing or measuring
                // anything.
                if (geometry == null)
                    return;

                //2.将图形简化
                ITopologicalOperator2 simplePolygon = geometry as IPolygon as ITopologicalOperator2;
                simplePolygon.Simplify();

                //3.获得点集合
                IPointCollection col = geometry as IPointCollection;
                // getArea takes separate X and Y arrays plus a count, so the vertices are copied
                // here; only the first PointCount entries are read.
                double[] scrX = new double[20000];
                double[] scrY = new double[20000];
               //中间量 
               for (int i = 0; i < col.PointCount; i++)
               {
                   scrX[i] = col.get_Point(i).X;
                   scrY[i] = col.get_Point(i).Y;
               }

                //4.重绘
                m_HookHelper.ActiveView.ScreenDisplay.StartDrawing(m_HookHelper.ActiveView.ScreenDisplay.hDC, (System.Int16)esriScreenCache.esriNoScreenCache);
                m_HookHelper.ActiveView.ScreenDisplay.SetSymbol(polygonSymbol as ISymbol);
                m_HookHelper.ActiveView.ScreenDisplay.DrawPolygon(geometry);
                Application.DoEvents();
                Application.DoEvents();
               // If the point collection already repeats the first vertex at its end, the closing
               // edge that getArea adds contributes zero to the shoelace sum, so the area is
               // unchanged.
               oMeasure.getArea(1, 0, Prj, scrX, scrY, col.PointCount, out Area);

           
               
               String msg = "测量面积：" + Area.ToString("F2") + " 平方米";
               MessageBox.Show(msg);
                
                 
               m_HookHelper.ActiveView.ScreenDisplay.FinishDrawing();
               Application.DoEvents();
               Application.DoEvents();
               frm.mapcon.Refresh();

            }

            if (Button == 2)//单击鼠标右键
            {
                //恢复工具
               frm.mapcon.CurrentTool = null;
               frm.mapcon.MousePointer = esriControlsMousePointer.esriPointerDefault;
            }//鼠标右键
          }
        #endregion

    }
    #endregion
}
