// Stand-in for ArcGIS Engine's map and layers (ESRI.ArcGIS.Carto): a map holding feature and
// raster layers and the selected features. The renderer is not rebuilt: the map draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Controls;
using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Carto
{
    public interface ILayer
    {
        string Name { get; set; }
    }

    public interface IFeatureLayer : ILayer
    {
        IFeatureClass FeatureClass { get; set; }
    }

    public interface ILayerFields
    {
        int FieldCount { get; }
        IField get_Field(int Index);
        int FindField(string FieldName);
    }

    public interface IRasterLayer : ILayer
    {
        IRaster Raster { get; }
        void CreateFromDataset(IRasterDataset rasterDataset);
    }

    public interface IBasicMap
    {
    }

    public interface IMap : IBasicMap
    {
        int LayerCount { get; }
        ILayer get_Layer(int Index);
        void AddLayer(ILayer Layer);
        void DeleteLayer(ILayer Layer);
        esriUnits MapUnits { get; }
        object FeatureSelection { get; }
        void ClearSelection();
        void SelectFeature(ILayer Layer, IFeature Feature);
    }

    public interface IActiveView
    {
        IScreenDisplay ScreenDisplay { get; }
        void Refresh();
    }

    public class FeatureLayerClass : IFeatureLayer, IGeoDataset, ILayerFields
    {
        public string Name { get; set; }
        public IFeatureClass FeatureClass { get; set; }

        public ISpatialReference SpatialReference
        {
            get { return FeatureClass == null ? null : ((IGeoDataset)FeatureClass).SpatialReference; }
        }

        public int FieldCount { get { return FeatureClass.Fields.FieldCount; } }
        public IField get_Field(int Index) { return FeatureClass.Fields.get_Field(Index); }
        public int FindField(string FieldName) { return FeatureClass.Fields.FindField(FieldName); }
    }

    public class FeatureLayer : FeatureLayerClass
    {
    }

    public class RasterLayerClass : IRasterLayer
    {
        public string Name { get; set; }
        public IRaster Raster { get; private set; }

        public void CreateFromDataset(IRasterDataset rasterDataset)
        {
            Raster = rasterDataset.CreateDefaultRaster();
            Name = ((IDataset)rasterDataset).Name;
        }
    }

    /// <summary>The map of a map control: its layers, newest on top (index 0), and its selection.</summary>
    internal class Map : IMap, IActiveView
    {
        readonly AxMapControl control;
        readonly ScreenDisplay display;
        readonly List<ILayer> layers = new List<ILayer>();
        readonly List<IFeature> selection = new List<IFeature>();

        internal Map(AxMapControl control)
        {
            this.control = control;
            display = new ScreenDisplay(control);
        }

        public int LayerCount { get { return layers.Count; } }
        public ILayer get_Layer(int Index) { return layers[Index]; }
        public IScreenDisplay ScreenDisplay { get { return display; } }

        public void AddLayer(ILayer Layer)
        {
            layers.Insert(0, Layer);
            Refresh();
        }

        public void DeleteLayer(ILayer Layer)
        {
            layers.Remove(Layer);
            Refresh();
        }

        /// <summary>
        /// The units come from the top layer, the one added last, and any projected system reads as
        /// meters whatever its linear unit. ArcGIS takes them from the map's spatial reference,
        /// which the first layer added sets.
        /// </summary>
        public esriUnits MapUnits
        {
            get
            {
                IGeoDataset dataset = layers.Count == 0 ? null : layers[0] as IGeoDataset;
                WktSpatialReference reference = dataset == null ? null : dataset.SpatialReference as WktSpatialReference;
                if (reference == null || reference.System == null)
                    return esriUnits.esriUnknownUnits;
                return reference.System is ProjNet.CoordinateSystems.ProjectedCoordinateSystem ? esriUnits.esriMeters : esriUnits.esriDecimalDegrees;
            }
        }

        /// <summary>A new enumeration of the selected features each time it is read.</summary>
        public object FeatureSelection
        {
            get { return new FeatureEnumeration(selection); }
        }

        public void ClearSelection()
        {
            selection.Clear();
        }

        /// <summary>
        /// The Layer argument is ignored and every feature goes into one shared list, unlike
        /// ArcGIS, which adds the feature to that layer's own selection set.
        /// </summary>
        public void SelectFeature(ILayer Layer, IFeature Feature)
        {
            selection.Add(Feature);
        }

        public void Refresh()
        {
            control.Invalidate();
        }

        /// <summary>The full extent of the layers (min x, min y, max x, max y), or null for an empty map.</summary>
        internal double[] Extent()
        {
            List<double[]> corners = new List<double[]>();
            foreach (ILayer layer in layers)
            {
                IFeatureLayer featureLayer = layer as IFeatureLayer;
                Raster raster = layer is IRasterLayer ? (Raster)((IRasterLayer)layer).Raster : null;
                if (featureLayer != null)
                    corners.AddRange(((FeatureClass)featureLayer.FeatureClass).Shapes.SelectMany(PartsGeometry.VerticesOf).Select(p => new[] { p.X, p.Y }));
                else if (raster != null)
                    corners.AddRange(raster.Grid.Corners(raster.Dataset.Pixels.Size));
            }
            if (corners.Count == 0)
                return null;
            return new[] { corners.Min(c => c[0]), corners.Min(c => c[1]), corners.Max(c => c[0]), corners.Max(c => c[1]) };
        }
    }

    internal class FeatureEnumeration : IEnumFeature
    {
        readonly Queue<IFeature> features;

        internal FeatureEnumeration(IEnumerable<IFeature> features)
        {
            this.features = new Queue<IFeature>(features);
        }

        public IFeature Next()
        {
            return features.Count == 0 ? null : features.Dequeue();
        }
    }
}
