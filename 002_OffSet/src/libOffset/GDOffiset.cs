/*
 * Shifts every feature of a geodatabase feature class by scaling its coordinates about the origin
 * and then translating them, writing the results into a new in-memory feature class. ToGdlayer
 * calls DoOffset, which runs ReProject, createFC and Transform in that order and stops at the
 * first step that reports 0. createFC must run before Transform because Transform inserts into the
 * empty class that createFC builds. Transform walks the source features and hands each one to
 * moveGeo, along with one insert cursor and one feature buffer shared across all features. The
 * scale and offset are static fields shared by all instances, and each method reports 1 for
 * success and 0 for failure, catching exceptions instead of throwing them.
 */
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.esriSystem;

namespace libOffset
{
    public class GDOffiset
    {
        /// <summary>
        /// Scale factors applied about the origin (0,0) before the shift. Because they are static
        /// they apply to every instance, and a coordinate of 100000 becomes 99999.
        /// </summary>
        static double xScale = 0.99999;
        static double yScale = 0.99999;
        /// <summary>
        /// Shift added after scaling. For example, point (100000, 200000) scales to (99999, 199998)
        /// and then moves to (100009, 200008).
        /// </summary>
        static double xOffset = 10;
        static double yOffset = 10;

        public GDOffiset()
        {
        }

        /// <summary>
        /// 地理数据库要素类偏移
        /// </summary>
        public int ToGdlayer(IFeatureClass InPutLayer, int iProjType, int iZoneNum, double dCentMedian,out IFeatureClass OutPutLayer)
        {
            // OutPutLayer stays null if DoOffset throws. Otherwise it takes whatever DoOffset set,
            // which is null whenever res is 0.
            OutPutLayer = null;
            IFeatureClass oFc = null;
            try
            {
                int res = DoOffset(InPutLayer,iProjType,iZoneNum, dCentMedian, out oFc);
                OutPutLayer = oFc;
                return res;
            }
            catch
            {
                return 0;
            }
        }

       /// <summary>
       /// 偏移
       /// </summary>
        private int DoOffset(IFeatureClass InPutLayer, int iProjType, int iZoneNum, double dCentMedian, out IFeatureClass OutPutLayer)
        {
            OutPutLayer = null;
            try
            {
                IFeatureClass pClsTemp = null;
                IFeatureClass pClsNew = null;

                // Each step returns 0 on failure, so the chain stops at the first failing step and
                // the caller gets 0 with a null output.
                if (ReProject(InPutLayer, iProjType,iZoneNum,dCentMedian , out pClsTemp) == 0) return 0;
                if (createFC(pClsTemp, out pClsNew) == 0) return 0;
                // pClsTemp is passed as the source by value before the out assignment overwrites
                // it. After the call it holds the filled new class rather than the source.
                if (Transform(pClsTemp, pClsNew, out pClsTemp) == 0) return 0;
                OutPutLayer = pClsTemp;
                return 1;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the input class itself in both branches, so the later steps read the caller's
        /// class and its spatial reference directly.
        /// </summary>
        private int ReProject(IFeatureClass InPutLayer, int iProjType, int iZoneNum, double dCentMedian, out IFeatureClass OutPutLayer)
        {
            OutPutLayer = null;
            try
            {
                if (iProjType == 9999)
                {
                    OutPutLayer = InPutLayer;
                }
                else
                {
                    OutPutLayer = InPutLayer;
                }
                return 1;
            }
            catch
            {
                return 0;
            }
        }

       /// <summary>
       /// 移动
       /// </summary>
        private int Transform(IFeatureClass InPutLayer, IFeatureClass TempLayer, out IFeatureClass OutPutLayer)
        {
            OutPutLayer = null;
            IFeatureCursor pFeatureCursor = null;
            IFeatureCursor pFeatCur = null;
            try
            {
                // The counter is 1 for the first feature and is passed to moveGeo, which flushes
                // on every hundredth insert.
                long i = 0;
                // A null filter returns all features, and false gives a separate feature object
                // from each NextFeature call instead of a recycled one.
                pFeatureCursor = InPutLayer.Search(null, false);
                IFeature pFeat = pFeatureCursor.NextFeature();
                esriGeometryType ef = InPutLayer.ShapeType;
                // One buffer is reused for every feature, and moveGeo overwrites its shape and
                // attributes before each insert. pF is the same buffer seen as IFeature, so
                // setting its Shape sets the buffer's geometry.
                IFeatureBuffer pFeaBuf = TempLayer.CreateFeatureBuffer();
                IFeature pF = pFeaBuf as IFeature;
                // A buffered insert cursor holds rows until Flush, which moveGeo calls after each
                // insert.
                pFeatCur = TempLayer.Insert(true);

                while (pFeat != null)
                {
                    i++;
                    moveGeo(pFeat, pFeatCur, pFeaBuf, pF, i);
                    pFeat = pFeatureCursor.NextFeature();
                }

                OutPutLayer = TempLayer;
                return 1;
            }
            catch
            {
                return 0;
            }
            finally
            {
                // The release runs in finally, so both cursors are freed whether the loop finishes
                // or throws. The catch has already chosen 0 as the result.
                if (pFeatureCursor != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeatureCursor);
                if (pFeatCur != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeatCur);
            }
        }

        /// <summary>
        /// Scales the feature's geometry about (0,0), moves it, copies its attributes into the
        /// shared buffer and inserts it through the shared cursor. Only point, multipoint, polyline
        /// and polygon shapes are inserted, so any other geometry type or a null feature adds
        /// nothing. The source geometry is changed through ITransform2D, but Store is never called
        /// on the source feature.
        /// </summary>
        private void moveGeo(IFeature pgeo, IFeatureCursor pFeatCur, IFeatureBuffer pFeatureBuffer, IFeature pFea, long q)
        {
            object missing = Type.Missing;
            object value = Type.Missing;

            // Scaling about (0,0) rather than the shape's own centre pulls each shape toward the
            // origin in proportion to its distance from it. For example, 0.00001 × 500000 = 5
            // units.
            IPoint apoint = new PointClass();
            apoint.PutCoords(0, 0);

            if (pgeo == null) return;
            if (pgeo.Shape.GeometryType == esriGeometryType.esriGeometryPoint || pgeo.Shape.GeometryType == esriGeometryType.esriGeometryMultipoint)
            {
                IGeometry pP = pgeo.Shape;
                ITransform2D pt = pP as ITransform2D;
                pt.Scale(apoint, xScale, yScale);
                pt.Move(xOffset, yOffset);
                pFea.Shape = pP as IGeometry;

                // Attributes are matched by name. The new class puts shape and OID first, so field
                // indexes differ from the source, but the other names were copied from this class
                // in createFC.
                for (int j = 0; j < pgeo.Fields.FieldCount; j++)
                {
                    IField F = pgeo.Fields.get_Field(j);
                    if (F.Type != esriFieldType.esriFieldTypeOID && F.Type != esriFieldType.esriFieldTypeGeometry) //字段类型
                    {
                        pFeatureBuffer.set_Value(pFeatureBuffer.Fields.FindField(F.Name), pgeo.get_Value(j));
                    }
                }
                pFeatCur.InsertFeature(pFeatureBuffer);
                // Flushing on q = 100, 200, … and then again unconditionally writes each feature
                // right after it is inserted.
                if (q % 100 == 0)
                {
                    pFeatCur.Flush();
                }

                pFeatCur.Flush();
                return;
            }

            if (pgeo.Shape.GeometryType == esriGeometryType.esriGeometryPolyline)
            {
                IPolyline pL = pgeo.Shape as IPolyline;
                ITransform2D pt = pL as ITransform2D;
                pt.Scale(apoint, xScale, yScale);
                pt.Move(xOffset, yOffset);
                pFea.Shape = pL as IGeometry;

                for (int j = 0; j < pgeo.Fields.FieldCount; j++)
                {
                    IField F = pgeo.Fields.get_Field(j);
                    if (F.Type != esriFieldType.esriFieldTypeOID && F.Type != esriFieldType.esriFieldTypeGeometry) //字段类型
                    {
                        pFeatureBuffer.set_Value(pFeatureBuffer.Fields.FindField(F.Name), pgeo.get_Value(j));
                    }
                }
                pFeatCur.InsertFeature(pFeatureBuffer);
                if (q % 100 == 0)
                {
                    pFeatCur.Flush();
                }
                pFeatCur.Flush();
                return;
            }

            if (pgeo.Shape.GeometryType == esriGeometryType.esriGeometryPolygon)
            {
                // The polygon is simplified before it is scaled, so its topology is corrected
                // before it is written to the new class.
                ITopologicalOperator2 ip = pgeo.Shape as IPolygon as ITopologicalOperator2;
                ip.Simplify();

                IPolygon pL = pgeo.Shape as IPolygon;
                ITransform2D pt = pL as ITransform2D;
                pt.Scale(apoint, xScale, yScale);
                pt.Move(xOffset, yOffset);
                pFea.Shape = pL as IGeometry;

                for (int j = 0; j < pgeo.Fields.FieldCount; j++)
                {
                    IField F = pgeo.Fields.get_Field(j);
                    if (F.Type != esriFieldType.esriFieldTypeOID && F.Type != esriFieldType.esriFieldTypeGeometry) //字段类型
                    {
                        pFeatureBuffer.set_Value(pFeatureBuffer.Fields.FindField(F.Name), pgeo.get_Value(j));
                    }
                }
                pFeatCur.InsertFeature(pFeatureBuffer);
                if (q % 100 == 0)
                {
                    pFeatCur.Flush();
                }
                pFeatCur.Flush();
            }
        }

        /// <summary>
        /// Builds an empty feature class in a new in-memory workspace for Transform to fill, named
        /// after the source dataset plus "New". It has the source's geometry type and spatial
        /// reference, a new OID field and the source's other ordinary fields.
        /// </summary>
        private int createFC(IFeatureClass pFC, out IFeatureClass outFC)
        {
            outFC = null;
            IFeatureCursor pFeatureCursor = null;
            try
            {
                pFeatureCursor = pFC.Search(null, false);
                IFeature pFeat = pFeatureCursor.NextFeature();

                IFields pFields = new FieldsClass();
                IFieldsEdit pFieldsEdit = pFields as IFieldsEdit;
                IField pField = new FieldClass();
                IFieldEdit pFieldEdit = pField as IFieldEdit;
                // The geometry field is named "shape" to match the shape field name given to
                // CreateFeatureClass below.
                pFieldEdit.Name = "shape";
                pFieldEdit.Type = esriFieldType.esriFieldTypeGeometry;
                IGeometryDef pGeomDef = new GeometryDefClass();
                IGeometryDefEdit pGeomDefEdit = pGeomDef as IGeometryDefEdit;
                pGeomDefEdit.GeometryType = pFC.ShapeType;
                IFeatureLayer pFL = new FeatureLayerClass();
                pFL.FeatureClass = pFC;
                // The spatial reference is read through a feature layer that wraps pFC, via
                // IGeoDataset, so the new class uses the source's coordinate system.
                pGeomDefEdit.SpatialReference = (pFL as IGeoDataset).SpatialReference;
                pFieldEdit.GeometryDef = pGeomDef;
                pFieldsEdit.AddField(pField);

                // A fresh OID field is needed because the loop below skips the source's OID and
                // geometry fields, so the new class assigns its own object ids.
                IField pI = new FieldClass();
                IFieldEdit pfield = pI as IFieldEdit;
                pfield.Name = "OID";
                pfield.Type = esriFieldType.esriFieldTypeOID;
                pFieldsEdit.AddField(pI);

                if (pFC != null)
                {
                    IFields pTF = pFC.Fields;
                    for (int j = 0; j < pTF.FieldCount; j++)
                    {
                        IField F = pTF.get_Field(j);
                        if (F.Type != esriFieldType.esriFieldTypeOID && F.Type != esriFieldType.esriFieldTypeGeometry) //字段类型
                        {
                            pFieldsEdit.AddField(F);
                        }
                    }

                    string newFCName = (pFC as IDataset).Name + "New";

                    InMemoryWorkspaceFactory ipWorkFactory = new InMemoryWorkspaceFactoryClass();
                    // Each call creates a separate in-memory workspace, so the output class is not
                    // written to the source geodatabase.
                    IWorkspaceName ipWorkName = ((IWorkspaceFactory)ipWorkFactory).Create("", "TempWorkspace", null, 0);
                    IWorkspace pW = (IWorkspace)(ipWorkName as IName).Open();
                    IFeatureWorkspace pFW = (IFeatureWorkspace)pW;
                    IFeatureClass pNewFC = pFW.CreateFeatureClass(newFCName, pFields, null, null, esriFeatureType.esriFTSimple, "shape", "");
                    outFC = pNewFC;
                }
                return 1;
            }
            catch
            {
                return 0;
            }
            finally
            {
                if (pFeatureCursor != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(pFeatureCursor);
            }
        }
    }
}
