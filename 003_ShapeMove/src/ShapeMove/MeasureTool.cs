/*
 * Provides a polyline measuring tool for the map control and the Measure class, which turns vertex
 * coordinates into lengths and areas. MeasureTool lets the user sketch a line with the left
 * button, copies its vertices into arrays, calls Measure.getPolylineLength and shows the result in
 * a message box; the right button clears the current tool. Measure uses Gauss projection formulas
 * to bring every point into the zone whose central meridian is 114. Points from the 111 or 117
 * zones are projected back to latitude and longitude and then forward again, and points already in
 * the 114 zone are copied as they are. Its private helpers pass results through the fields xx, yy,
 * BB and LL, so each call overwrites what the previous one left there.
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
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.Carto;
namespace ShapeMove
{
    #region ========================量测长度组件类========================
    /// <summary>
    /// 测量组件类
    /// </summary>
    public sealed class MeasureTool : BaseTool
    {
        #region ====================声明====================
        private INewLineFeedback pLineFeedBack=null;  
        private IActiveView pActiveView=null;
        private IHookHelper m_HookHelper =null;
        private IPoint pStartPoint=null;
        private IPoint pTextPoint=null;
        private IPolyline pLinePolyline=null;
        private ILineSymbol pLineSymbol=null;
        private ITextSymbol pTextSymbol =null;
        private bool m_bInUse;
        private double totalLength = 0;
		private double temptotalLength = 0;
		private double tempDistance = 0;
        frmMain frm ;
        IPointCollection oCol=null;
        Measure oMeasure=null;
        double  Prj = 0;

        #endregion
        #region ====================构造函数====================
        /// <summary>
        /// 构造函数
        /// </summary>
        public MeasureTool(frmMain form,string prj)
            : base()
        {
         // A null prj ends construction before the line symbol, the Measure instance, the hook
         // helper and the form reference are set.
         if(prj==null)
         {
             return;
         }
            //注册信息并且初始化
            m_caption = "测量工具";
            m_category = "CustomCommands";
            m_message = "MeasureTool";
            m_name = "CustomCommands_Measure";
            m_toolTip = "测量工具";
        
            pLineSymbol = new SimpleLineSymbolClass();
            pLineSymbol.Width = 2;
            IRgbColor color = new RgbColorClass();
            color.Red = 255;
            color.Blue = 0;
            color.Green = 0;
            pLineSymbol.Color = color;
            Prj = Convert.ToDouble(prj);
            oCol = new MultipointClass();
            oMeasure = new Measure();

            m_HookHelper = new HookHelperClass();
            frm = form;

        }


        #endregion

        #region ====================析构函数====================
        /// <summary>
        /// 本类的析构函数
        /// </summary>
        ~MeasureTool()
        {
            // The finalizer only drops the references the tool holds; it calls no release method
            // on them.
            m_HookHelper = null;
            pTextSymbol = null;
            pTextPoint = null;
            pLinePolyline =null;
            pLineSymbol = null;
            pLineFeedBack = null;
            pStartPoint = null;
        }
        #endregion

        #region ====================重载函数====================
        /// <summary>
        /// 必写函数，重载鼠标事件
        /// </summary>
        /// <param name="Button"></param>
        /// <param name="Shift"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        public override void OnMouseDown(int Button, int Shift, int X, int Y)
        {
             if (Button == 1)
            {
               double Length = 0.0;
                frm.mapcon.MousePointer = esriControlsMousePointer.esriPointerCrosshair;//设置十字光标

                // A null result from TrackNew ends the handler before anything is drawn or
                // measured.
                IRubberBand rubberLine = new RubberLineClass();

                //1.声明一条新的折线（输入一个几何图形）
                IGeometry geometry = rubberLine.TrackNew(m_HookHelper.ActiveView.ScreenDisplay, pLineSymbol as ISymbol);
                if (geometry == null)
                    return;

                IPointCollection col = geometry as IPointCollection;
                // getPolylineLength reads only the first PointCount entries of these arrays.
                double[] scrX = new double[20000];
                double[] scrY = new double[20000];
                for (int i = 0; i < col.PointCount; i++)
                {
                    scrX[i] = col.get_Point(i).X;
                    scrY[i] = col.get_Point(i).Y;
                }
                //4.重绘
                m_HookHelper.ActiveView.ScreenDisplay.StartDrawing(m_HookHelper.ActiveView.ScreenDisplay.hDC, (System.Int16)esriScreenCache.esriNoScreenCache);
                m_HookHelper.ActiveView.ScreenDisplay.SetSymbol(pLineSymbol as ISymbol);
                m_HookHelper.ActiveView.ScreenDisplay.DrawPolyline(geometry);


                // Projection type 1 with Prj as the central meridian: for 114 the map coordinates
                // are measured as they are, and for 111 or 117 each vertex is first moved into the
                // 114 zone.
                oMeasure.getPolylineLength(1, 0, Prj, scrX, scrY, col.PointCount, out Length);
                String msg = "测量总距离:" + Length.ToString("F6") + " 米";
                MessageBox.Show(msg);
                Application.DoEvents();
                Application.DoEvents();
                m_HookHelper.ActiveView.ScreenDisplay.FinishDrawing();
               frm.mapcon.Refresh();
            }
            // The right button ends measuring: the control gets no current tool and the pointer is
            // reset.
            if (Button == 2)
            {
                // 恢复自定义的鼠标
              frm.mapcon.CurrentTool = null;
               frm.mapcon.MousePointer = esriControlsMousePointer.esriPointerDefault;
            }
        }

        public override void OnCreate(object hook)
        {
            // Must run before OnMouseDown, because the handler reaches the screen display through
            // m_HookHelper.ActiveView.
            m_HookHelper.Hook = hook;
        }
        #endregion

    }

    /// <summary>
    /// 量算类
    /// </summary>
    public class Measure
    {
        #region 变量
        private const int MAX = 10000;
        private const double PI = Math.PI;
     
        /// <summary>
        /// BB and LL hold the latitude and longitude produced by GaussNegative, packed as
        /// degrees.minutesseconds (30.1530 for 30°15'30"), in the form GaussPositive unpacks.
        /// </summary>
        private double BB;
        private double LL;
        /// <summary>
        /// xx and yy hold the last GaussPositive result: xx is the northing along the central
        /// meridian, and yy is the easting including the 500000 offset.
        /// </summary>
        private double xx;
        private double yy;
        private double _x;
        private double _y;
        /// <summary>
        /// a0 to a8 are the coefficients of the meridian arc series, derived from m0 to m8 in the
        /// constructor.
        /// </summary>
        private double a0;
        private double a2;
        private double a4;
        private double a6;
        private double a8;

        /// <summary>
        /// a is used as the semi-major axis and e2 as the squared eccentricity in every formula
        /// below, for example in N = a / sqrt(1 - e2 sin²B).
        /// </summary>
        private double a;
        private double e2;
        private double m0;
        private double m2;
        private double m4;
        private double m6;
        private double m8;
        private int n;
        /// <summary>
        /// The final results are multiplied by these scale constants; at 1 they leave them
        /// unchanged.
        /// </summary>
        private const int AREASCALE = 1;
        private const int POLYGONLENGTHSCALE = 1;
        private const int POLYLINELENGTHSCALE = 1;
        private int G;
      #endregion
        public Measure()
        {
            a = 6378140.0;
            e2 = 0.006694384999588;

            // Each m term is built from the one before it, so these assignments must stay in this
            // order; a change to a or e2 flows through all coefficients from here.
            m0 = a * (1 - e2);
            m2 = 3.0 / 2.0 * e2 * m0;
            m4 = 5.0 / 4.0 * e2 * m2;
            m6 = 7.0 / 6.0 * e2 * m4;
            m8 = 9.0 / 8.0 * e2 * m6;
            // With these coefficients, the meridian arc from the equator to latitude B in radians
            // is a0*B + F(B), which HUCHANGfansuan inverts.
            a0 = m0 + m2 / 2.0 + 3.0 / 8.0 * m4 + 5.0 / 16.0 * m6 + 35.0 / 128.0 * m8;//系数
            a2 = m2 / 2.0 + m4 / 2.0 + 15.0 / 32.0 * m6 + 7.0 / 16.0 * m8;
            a4 = m4 / 8.0 + 3.0 / 16.0 * m6 + 7.0 / 32.0 * m8;
            a6 = m6 / 32.0 + m8 / 16;
            a8 = m8 / 128.0;

            xx = 0.0;
            yy = 0.0;

            _x = 0.0;
            _y = 0.0;

            BB = 0.0;
            LL = 0.0;
        }
      
        //=========================高斯投影坐标正算============================
        private void GaussPositive(double B, double L, double L0)
        {
            //B、L分成度分秒：
            double radB; double radL;
            double t; double sigama; double eta2; double m; double N;
            //将B、L分成度分秒
            int b1 = (int)B;
            // B and L arrive packed as degrees.minutesseconds: for 30.1530, b1 = 30, b2 = 15 from
            // the hundredths and b3 = 30 seconds from the remainder times 10000, giving 30°15'30"
            // before the conversion to radians.
            int b2 = (int)((B * 100) % 100);
            double b3 = (B - b1 - b2 * 0.01) * 10000;

            B = b1 * PI / 180 + b2 / 60.0 * PI / 180 + b3 / 3600 * PI / 180;


            int l1 = (int)L;
            int l2 = (int)((L * 100) % 100);
            double l3 = (L - l1 - l2 * 0.01) * 10000;

            L = l1 * PI / 180 + l2 / 60.0 * PI / 180 + l3 / 3600 * PI / 180;

            // m is the longitude difference from the central meridian L0 (given in degrees),
            // converted to radians.
            m = L - L0 * PI / 180;
         
            // sigama is the meridian arc length from the equator to B, written as a polynomial in
            // sin B rather than the multiple-angle form that F uses.
            sigama = a0 * B - Math.Sin(B) * Math.Cos(B) * (a2 - a4 + a6 + (2 * a4 - 16.0 / 3 * a6) * Math.Pow(Math.Sin(B), 2) + 16.0 / 3 * a6 * Math.Pow(Math.Sin(B), 4)) + 1.0 / 8 * a8 * Math.Sin(8 * B);
            
            t = Math.Tan(B);
            eta2 = e2 / (1.0 - e2) * Math.Cos(B) * Math.Cos(B);
            N = a / Math.Sqrt(1- e2 *Math.Sin(B)*Math.Sin(B));
            // radB is the longitude difference times cos B, the variable in which the northing and
            // easting corrections are expanded as power series.
            radB = Math.Cos(B) * m;
            //计算X、Y坐标
            xx = sigama + N * t * ((1.0 / 2.0 + ((5.0 - t * t + 9 * eta2 + 4 * eta2 * eta2) / 24.0 + ((61.0 - 58.0 * t * t + Math.Pow(t, 4)) / 720.0) * radB * radB )* radB * radB) * radB * radB);
            yy = N * ((1 + ((1.0 - t * t + eta2) / 6.0 + ((5.0 - 18.0 * t * t + Math.Pow(t, 4) + 14 * eta2 - 58 * eta2 * t * t) / 120.0) * radB * radB) * radB * radB) * radB);
            // The 500000 false easting keeps eastings positive, and GaussNegative subtracts it
            // again.
            yy += 500000.0;
        }
        //=========================高斯投影坐标反算============================
        private double F(double B)
        {
            // F is the periodic part of the meridian arc series, so the arc length to B is a0*B +
            // F(B).
            return -a2 / 2 * Math.Sin(2 * B) + a4 / 4 * Math.Sin(4 * B)
                - a6 / 6 * Math.Sin(6 * B) + a8 / 8 * Math.Sin(8 * B);
        }

        /// <summary>
        /// Finds the latitude B in radians whose meridian arc equals the northing pX, by
        /// fixed-point iteration of B = (pX - F(B)) / a0 starting from pX / a0. F is small next to
        /// a0*B, so successive values converge, and the loop stops once two of them differ by no
        /// more than 1e-11 radians.
        /// </summary>
        private double HUCHANGfansuan(double pX)
        {
            double B0 = pX / a0;
            double B = B0;

            double temp = (pX - F(B)) / a0;//reverse function
            while (Math.Abs(temp - B) > 0.00000000001)
            {
                B = temp;
                temp = (pX - F(B)) / a0;//reverse function      
            }
            return B;
        }
        private void GaussNegative(double x, double y, double L0)
        {
            // Removing the false easting leaves y as the distance from the central meridian.
            y -= 500000.0;
            double B;//弧度 
            // The footpoint latitude, where the meridian arc equals the northing x, is the base to
            // which the latitude and longitude corrections are applied.
            B =  HUCHANGfansuan(x);
            //计算中间变量
            double N;
            double V;
            double  t;
            double eta2;
            V = Math.Sqrt(1 + e2 / (1 - e2) * Math.Cos(B) * Math.Cos(B));
            t = Math.Tan(B);
            eta2 = e2 / (1 - e2) * Math.Cos(B) * Math.Cos(B);
            N = a / Math.Sqrt(1 - e2 * Math.Sin(B) * Math.Sin(B));

            BB = (B - 0.5 * V * V * t * (Math.Pow(y / N, 2) - (1.0 / 12.0) * (5 + 3 * t * t + eta2 - 9 * eta2 * t * t) * Math.Pow(y / N, 4) + (1.0 / 360.0) * (61 + 90 * t * t + 45 * Math.Pow(t, 4)) * Math.Pow(y / N, 6)))*180/PI;

//计算度分秒
            int B1;//度
            int B2;//分
            double B3;//秒
            // Decimal degrees are repacked as degrees.minutesseconds for GaussPositive: 30.2586
            // gives 30°, 15.516 gives 15' and 30.96", so BB = 30.153096, which GaussPositive
            // splits back into 30, 15 and 30.96.
            B1 = (int)(BB);
            B2 = (int)((BB - B1) * 60);
            B3 = ((BB - B1) * 60 - B2) * 60;
            BB = B1 + 0.01 * B2 + 0.0001 * B3;
            //度弧度转换

            double l;
           // l is the longitude difference from L0 in degrees; adding L0 gives the absolute
           // longitude, which is then packed the same way as the latitude.
           l = (1 / Math.Cos(B)) * (y / N - (1.0 / 6.0) * (1 + 2 * t * t + eta2) * Math.Pow(y / N, 3) + (1.0 / 120.0) * (5 + 28 * t * t + 24 * Math.Pow(t, 4) + 6 * eta2 + 8 * eta2 * t * t) * Math.Pow(y / N, 5)) * (180 / PI);
           LL = L0 + l;
//计算度分秒
           int L1;//度
           int L2;//分
           double L3;//秒
           L1 = (int)(LL);
           L2 = (int)((LL - L1) * 60);
           L3 = ((LL - L1) * 60 - L2) * 60;
           LL = L1 + 0.01 * L2 + 0.0001 * L3;
        }
        //===================高斯投影带数反算===============================
        private void GaussZone(double x, double y, double L0, double L0new)
        {
            // GaussNegative must run first, because GaussPositive reads the BB and LL it leaves
            // behind; the reprojected point ends up in xx and yy.
            GaussNegative(x, y, L0);
            GaussPositive(BB, LL, L0new);
        }
        // ==================计算面积==============================
        public int getArea(
                                    int iProjType,//投影类型
                                    int iZoneNum, //带号
                                    double dCentMedian,//中央子午线
                                    double[]X,//离散坐标点
                                    double[] Y,
                                    int n,//离散坐标点数目
                                    out double Area//面积值
            )
        {
             Area = 0;

            // Fewer than three vertices enclose no area, so Area is 0 and the method returns 0;
            // otherwise it returns 1.
            if (n < 3)
            { Area = 0; return 0; };
            // The extra slot holds a copy of the first vertex so that the sum below closes the
            // ring.
            double[] xtemp = new double[n + 1];
            double[] ytemp = new double[n + 1];
            double S = 0.0;

            // Type -1 treats Y and X as packed latitude and longitude and projects them into the
            // 114 zone.
            if (iProjType == -1)//高斯投影正算
            {
                for (int z = 0; z < n; z++)
                {
                    GaussPositive(Y[z], X[z], 114.0);
                    xtemp[z] = xx;
                    ytemp[z] = yy;
                }
                GaussPositive(Y[0], X[0], 114.0);
                xtemp[n] = xx;
                ytemp[n] = yy;
            }

            // Type 1 treats the inputs as projected coordinates in the zone named by dCentMedian.
            // A value other than 111, 114 or 117 matches no branch, and an iProjType other than -1
            // or 1 also skips all branches; either way xtemp and ytemp stay zero, Area is 0 and 1
            // is still returned.
            if (iProjType == 1)//高斯投影带数反算
            {
             if (dCentMedian == 111.0)
             {

                 for (int z = 0; z < n; z++)
                 {
                     // Y is passed as the Gauss northing and X as the easting, so xtemp receives
                     // northings and ytemp eastings; swapping axes leaves the absolute area
                     // unchanged.
                     GaussZone(Y[z], X[z], 111.0, 114.0);//111->经度 114->中央子午线
                     xtemp[z] = xx;
                     ytemp[z] = yy;
                 }
                 GaussZone(Y[0], X[0], 111.0, 114.0);
                 xtemp[n] = xx;
                 ytemp[n] = yy;
             }
             if (dCentMedian == 114.0)
             {

                 for (int z = 0; z < n; z++)
                 {
                     xtemp[z] = X[z];
                     ytemp[z] = Y[z];
                 }
                 xtemp[n] = X[0];
                 ytemp[n] = Y[0];
             }
             if (dCentMedian == 117.0)
             {

                 for (int z = 0; z < n; z++)
                 {
                     GaussZone(Y[z], X[z], 117.0, 114.0);//111->经度 114->中央子午线
                     xtemp[z] = xx;
                     ytemp[z] = yy;
                 }
                 GaussZone(Y[0], X[0], 117.0, 114.0);
                 xtemp[n] = xx;
                 ytemp[n] = yy;
             }
            }

            // Shoelace sum over the closed ring. Example: the square (0,0), (10,0), (10,10),
            // (0,10) in the 114 zone gives terms 0, 100, 100 and 0, so S = 200 and Area = 100; the
            // absolute value makes the result independent of vertex order.
            for (int i = 1; i <= n; i++)
            {
                S += xtemp[i - 1] * ytemp[i] - xtemp[i] * ytemp[i - 1];
            }
            S = 1.0 / 2 * getABS(S);
            Area = S * AREASCALE;
            return 1;
        }
        // ==================计算折线长度==============================
        public int getPolylineLength ( 
                                                int iProjType,//投影类型
                                                int iZoneNum, //带号
                                                double dCentMedian,//中央子午线
                                                double[] X,//离散坐标点
                                                double[] Y,
                                                int n,//离散坐标点数目
                                                out double Length//长度值
            )
        {
            Length = 0.0;

          // A polyline needs at least two vertices; with fewer, the length is 0 and 0 is returned.
          if (n < 2)
          { Length = 0; return 0; };
           
            // No closing copy is made here, so slot n is never filled and the last vertex is not
            // joined back to the first.
            double[] xtemp = new double[n + 1];
            double[] ytemp = new double[n + 1];
            double S = 0.0;

            if (iProjType == -1)//高斯投影正算
            {
                for (int z = 0; z < n; z++)
                {
                    GaussPositive(Y[z], X[z], 114.0);
                    xtemp[z] = xx;
                    ytemp[z] = yy;
                }
            }

            if (iProjType == 1)//高斯投影带数反算
            {
                if (dCentMedian == 111.0)
                {

                    for (int z = 0; z < n; z++)
                    {
                        GaussZone(Y[z], X[z], 111.0, 114.0);//111->经度 114->中央子午线
                        xtemp[z] = xx;
                        ytemp[z] = yy;
                    }
                }
                if (dCentMedian == 114.0)
                {

                    for (int z = 0; z < n; z++)
                    {
                        xtemp[z] = X[z];
                        ytemp[z] = Y[z];
                    }
                }
                if (dCentMedian == 117.0)
                {

                    for (int z = 0; z < n; z++)
                    {
                        GaussZone(Y[z], X[z], 117.0, 114.0);//111->经度 114->中央子午线
                        xtemp[z] = xx;
                        ytemp[z] = yy;
                    }
                }
            }

           // Sums the n-1 segment lengths between consecutive vertices; for example, (0,0), (3,4),
           // (3,10) gives 5 + 6 = 11.
           for (int i = 0; i < n - 1; i++)
            {
                S +=  Math.Sqrt((xtemp[i + 1] - xtemp[i]) * (xtemp[i + 1] - xtemp[i]) + (ytemp[i + 1] - ytemp[i]) * (ytemp[i + 1] - ytemp[i]));
            }
           Length = S * POLYLINELENGTHSCALE;

           return 1;
      }
        // ==================计算多边形长度==============================
        public int getPolygonLength(
                                                int iProjType,//投影类型
                                                int iZoneNum, //带号
                                                double dCentMedian,//中央子午线
                                                double[] X,//离散坐标点
                                                double[] Y,
                                                int n,//离散坐标点数目
                                                out double Length//长度值
            )
        {
            Length = 0.0;

            // Computes the perimeter of a closed ring using the same conversions and closing
            // vertex as getArea, then adds up n segment lengths.
            if (n < 3)
            { Length = 0; return 0; };
            double[] xtemp = new double[n + 1];
            double[] ytemp = new double[n + 1];
            double S = 0.0;

            if (iProjType == -1)//高斯投影正算
            {
                for (int z = 0; z < n; z++)
                {
                    GaussPositive(Y[z], X[z], 114.0);
                    xtemp[z] = xx;
                    ytemp[z] = yy;
                }
                GaussPositive(Y[0], X[0], 114.0);
                xtemp[n] = xx;
                ytemp[n] = yy;
            }

            if (iProjType == 1)//高斯投影带数反算
            {
                if (dCentMedian == 111.0)
                {

                    for (int z = 0; z < n; z++)
                    {
                        GaussZone(Y[z], X[z], 111.0, 114.0);//111->经度 114->中央子午线
                        xtemp[z] = xx;
                        ytemp[z] = yy;
                    }
                    GaussZone(Y[0], X[0], 111.0, 114.0);
                    xtemp[n] = xx;
                    ytemp[n] = yy;
                }
                if (dCentMedian == 114.0)
                {

                    for (int z = 0; z < n; z++)
                    {
                        xtemp[z] = X[z];
                        ytemp[z] = Y[z];
                    }
                    xtemp[n] = X[0];
                    ytemp[n] = Y[0];
                }
                if (dCentMedian == 117.0)
                {

                    for (int z = 0; z < n; z++)
                    {
                        GaussZone(Y[z], X[z], 117.0, 114.0);//111->经度 114->中央子午线
                        xtemp[z] = xx;
                        ytemp[z] = yy;
                    }
                    GaussZone(Y[0], X[0], 117.0, 114.0);
                    xtemp[n] = xx;
                    ytemp[n] = yy;
                }
            }


            // The n segments include the closing edge back to the first vertex, so a square with
            // side 10 gives 40.
            for (int i = 0; i < n; i++)
            {
                S += Math.Sqrt((xtemp[i + 1] - xtemp[i]) * (xtemp[i + 1] - xtemp[i]) + (ytemp[i + 1] - ytemp[i]) * (ytemp[i + 1] - ytemp[i]));
            }
            Length = S * POLYGONLENGTHSCALE;

            return 1;


        }
        //求绝对值
        private double getABS(double x)
        {
            // Gives the magnitude of the shoelace sum, whichever direction the vertices run.
            if (x > 0.0) return x; else return -x;
        }

    }

    #endregion

}
