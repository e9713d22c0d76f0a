// Stand-in for ArcGIS Engine's geodatabase (ESRI.ArcGIS.Geodatabase): fields, feature classes held
// in memory with their rows, cursors, and the in-memory workspace.
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Geodatabase
{
    public enum esriFieldType
    {
        esriFieldTypeInteger = 1,
        esriFieldTypeDouble = 3,
        esriFieldTypeString = 4,
        esriFieldTypeDate = 5,
        esriFieldTypeOID = 6,
        esriFieldTypeGeometry = 7
    }

    public enum esriFeatureType
    {
        esriFTSimple = 1
    }

    public interface IField
    {
        string Name { get; }
        esriFieldType Type { get; }
    }

    public interface IFieldEdit : IField
    {
        string Name_2 { set; }
        esriFieldType Type_2 { set; }
        int Length_2 { set; }
        IGeometryDef GeometryDef_2 { set; }
    }

    public interface IFields
    {
        int FieldCount { get; }
        IField get_Field(int Index);
        int FindField(string Name);
    }

    public interface IFieldsEdit
    {
        void AddField(IField Field);
    }

    public interface IGeometryDef
    {
    }

    public interface IGeometryDefEdit
    {
        esriGeometryType GeometryType_2 { set; }
        ISpatialReference SpatialReference_2 { set; }
    }

    public class FieldClass : IFieldEdit
    {
        public string Name { get; private set; }
        public esriFieldType Type { get; private set; }
        internal int Length { get; private set; }
        internal GeometryDefClass GeometryDef { get; private set; }

        public string Name_2 { set { Name = value; } }
        public esriFieldType Type_2 { set { Type = value; } }
        public int Length_2 { set { Length = value; } }
        public IGeometryDef GeometryDef_2 { set { GeometryDef = (GeometryDefClass)value; } }
    }

    public class Field : FieldClass
    {
    }

    public class FieldsClass : IFields, IFieldsEdit
    {
        readonly List<IField> fields = new List<IField>();

        public int FieldCount
        {
            get { return fields.Count; }
        }

        public IField get_Field(int Index)
        {
            return fields[Index];
        }

        public int FindField(string Name)
        {
            return fields.FindIndex(f => string.Equals(f.Name, Name, StringComparison.OrdinalIgnoreCase));
        }

        public void AddField(IField Field)
        {
            fields.Add(Field);
        }

        internal int IndexOf(esriFieldType type)
        {
            return fields.FindIndex(f => f.Type == type);
        }
    }

    public class Fields : FieldsClass
    {
    }

    public class GeometryDefClass : IGeometryDef, IGeometryDefEdit
    {
        internal esriGeometryType GeometryType { get; private set; }
        internal ISpatialReference SpatialReference { get; private set; }

        public esriGeometryType GeometryType_2 { set { GeometryType = value; } }
        public ISpatialReference SpatialReference_2 { set { SpatialReference = value; } }
    }

    public class GeometryDef : GeometryDefClass
    {
    }

    public interface IQueryFilter
    {
    }

    public interface IWorkspace
    {
        string PathName { get; }
    }

    public interface IWorkspaceName
    {
    }

    public interface IWorkspaceFactory
    {
        IWorkspace OpenFromFile(string fileName, int hWnd);
        IWorkspaceName Create(string parentDirectory, string Name, object ConnectionProperties, int hWnd);
    }

    public interface IFeatureWorkspace
    {
        IFeatureClass OpenFeatureClass(string Name);
        IFeatureClass CreateFeatureClass(string Name, IFields Fields, object CLSID, object EXTCLSID, esriFeatureType FeatureType, string ShapeFieldName, string ConfigKeyword);
    }

    public interface IDataset
    {
        string Name { get; }
        IWorkspace Workspace { get; }
        void Delete();
    }

    public interface IGeoDataset
    {
        ISpatialReference SpatialReference { get; }
    }

    public interface IFeatureClass
    {
        IFields Fields { get; }
        esriGeometryType ShapeType { get; }
        string ShapeFieldName { get; }
        int FeatureCount(IQueryFilter QueryFilter);
        IFeatureCursor Search(IQueryFilter filter, bool Recycling);
        IFeatureCursor Insert(bool useBuffering);
        IFeatureBuffer CreateFeatureBuffer();
    }

    public interface IFeature
    {
        IGeometry Shape { get; set; }
        IFields Fields { get; }
        object get_Value(int Index);
    }

    public interface IFeatureBuffer
    {
        IGeometry Shape { get; set; }
        void set_Value(int Index, object Value);
    }

    public interface IFeatureCursor
    {
        IFeature NextFeature();
        object InsertFeature(IFeatureBuffer buffer);
        void Flush();
    }

    public interface IEnumFeature
    {
        IFeature Next();
    }

    /// <summary>A feature class whose rows are held in memory; one opened from a shapefile keeps them.</summary>
    internal class FeatureClass : IFeatureClass, IDataset, IGeoDataset
    {
        internal readonly FieldsClass fields;
        internal readonly List<object[]> Rows = new List<object[]>();
        internal ISpatialReference Reference;
        readonly string name;
        readonly Workspace workspace;
        int nextOid;

        internal FeatureClass(string name, Workspace workspace, IFields fields, esriGeometryType shapeType, string shapeFieldName)
        {
            this.name = name;
            this.workspace = workspace;
            this.fields = (FieldsClass)fields;
            ShapeType = shapeType;
            ShapeFieldName = shapeFieldName;
            int shape = this.fields.IndexOf(esriFieldType.esriFieldTypeGeometry);
            GeometryDefClass def = shape < 0 ? null : ((FieldClass)this.fields.get_Field(shape)).GeometryDef;
            Reference = def != null && def.SpatialReference != null ? def.SpatialReference : WktSpatialReference.Unknown;
        }

        public IFields Fields { get { return fields; } }
        public esriGeometryType ShapeType { get; private set; }
        public string ShapeFieldName { get; private set; }
        public string Name { get { return name; } }
        public IWorkspace Workspace { get { return workspace; } }
        public ISpatialReference SpatialReference { get { return Reference; } }

        /// <summary>The shapefile that holds the class, or null for an in-memory class.</summary>
        internal string FilePath
        {
            get { return workspace.Folder == null ? null : System.IO.Path.Combine(workspace.Folder, name + ".shp"); }
        }

        /// <summary>
        /// The filter is ignored and every row is counted, unlike ArcGIS, which counts only the
        /// rows that match the filter.
        /// </summary>
        public int FeatureCount(IQueryFilter QueryFilter)
        {
            return Rows.Count;
        }

        /// <summary>
        /// The filter and Recycling are ignored. The cursor walks a snapshot of all rows and hands
        /// out a fresh copy of each, so edits to a returned feature never reach the class.
        /// </summary>
        public IFeatureCursor Search(IQueryFilter filter, bool Recycling)
        {
            return new FeatureCursor(this, Rows.ToList());
        }

        /// <summary>
        /// useBuffering is ignored. Each InsertFeature adds its row at once, and Flush only
        /// rewrites the shapefile when there is one.
        /// </summary>
        public IFeatureCursor Insert(bool useBuffering)
        {
            return new FeatureCursor(this, null);
        }

        public IFeatureBuffer CreateFeatureBuffer()
        {
            return new Feature(this, new object[fields.FieldCount]);
        }

        public void Delete()
        {
            if (FilePath != null)
                foreach (string extension in new[] { ".shp", ".shx", ".dbf", ".prj", ".cpg" })
                    System.IO.File.Delete(System.IO.Path.ChangeExtension(FilePath, extension));
            Rows.Clear();
        }

        internal void Add(object[] values)
        {
            object[] row = Feature.Copy(values);
            int oid = fields.IndexOf(esriFieldType.esriFieldTypeOID);
            if (oid >= 0)
                row[oid] = nextOid++;
            Rows.Add(row);
        }

        internal IEnumerable<Feature> Features
        {
            get { return Rows.Select(r => new Feature(this, Feature.Copy(r))); }
        }

        /// <summary>The rows' shapes themselves, not copies: to be read, not changed.</summary>
        internal IEnumerable<IGeometry> Shapes
        {
            get { return Rows.Select(r => (IGeometry)r[fields.IndexOf(esriFieldType.esriFieldTypeGeometry)]); }
        }
    }

    /// <summary>A row of a feature class, or a buffer for one.</summary>
    internal class Feature : IFeature, IFeatureBuffer
    {
        readonly FeatureClass featureClass;
        internal readonly object[] Values;

        internal Feature(FeatureClass featureClass, object[] values)
        {
            this.featureClass = featureClass;
            Values = values;
        }

        internal FeatureClass Class { get { return featureClass; } }
        public IFields Fields { get { return featureClass.fields; } }

        int ShapeIndex
        {
            get { return featureClass.fields.IndexOf(esriFieldType.esriFieldTypeGeometry); }
        }

        public IGeometry Shape
        {
            get { return (IGeometry)Values[ShapeIndex]; }
            set { Values[ShapeIndex] = value; }
        }

        public object get_Value(int Index)
        {
            return Values[Index] ?? DBNull.Value;
        }

        /// <summary>Stores the value converted to the field's type.</summary>
        public void set_Value(int Index, object Value)
        {
            if (Value == null || Value is DBNull)
            {
                Values[Index] = DBNull.Value;
                return;
            }
            switch (featureClass.fields.get_Field(Index).Type)
            {
                case esriFieldType.esriFieldTypeInteger: Values[Index] = Convert.ToInt32(Value); break;
                case esriFieldType.esriFieldTypeDouble: Values[Index] = Convert.ToDouble(Value); break;
                case esriFieldType.esriFieldTypeString: Values[Index] = Convert.ToString(Value); break;
                case esriFieldType.esriFieldTypeDate: Values[Index] = Convert.ToDateTime(Value); break;
                default: Values[Index] = Value; break;
            }
        }

        internal static object[] Copy(object[] values)
        {
            return values.Select(v => v is PartsGeometry ? ((PartsGeometry)v).Clone() : v is IPoint ? CopyPoint((IPoint)v) : v).ToArray();
        }

        static IPoint CopyPoint(IPoint p)
        {
            IPoint copy = new PointClass();
            copy.PutCoords(p.X, p.Y);
            return copy;
        }
    }

    /// <summary>A search cursor over a copy of the rows, or an insert cursor.</summary>
    internal class FeatureCursor : IFeatureCursor
    {
        readonly FeatureClass featureClass;
        readonly Queue<object[]> rows;

        internal FeatureCursor(FeatureClass featureClass, List<object[]> rows)
        {
            this.featureClass = featureClass;
            this.rows = rows == null ? null : new Queue<object[]>(rows);
        }

        public IFeature NextFeature()
        {
            return rows.Count == 0 ? null : new Feature(featureClass, Feature.Copy(rows.Dequeue()));
        }

        /// <summary>
        /// This returns the new row's position, not its OID as ArcGIS does. The two differ after
        /// Delete, which clears the rows but leaves the OID counter running.
        /// </summary>
        public object InsertFeature(IFeatureBuffer buffer)
        {
            featureClass.Add(((Feature)buffer).Values);
            return featureClass.Rows.Count - 1;
        }

        public void Flush()
        {
            if (featureClass.FilePath != null)
                DataSourcesFile.ShapefileIO.Write(featureClass, featureClass.FilePath);
        }
    }

    /// <summary>A workspace: a folder of shapefiles, or an in-memory workspace (Folder null).</summary>
    internal class Workspace : IWorkspace, IFeatureWorkspace, IWorkspaceName, IName
    {
        internal readonly string Folder;

        internal Workspace(string folder)
        {
            Folder = folder;
        }

        public string PathName { get { return Folder ?? ""; } }

        public object Open()
        {
            return this;
        }

        public IFeatureClass OpenFeatureClass(string Name)
        {
            if (Folder == null)
                throw new InvalidOperationException("No feature class " + Name);
            return DataSourcesFile.ShapefileIO.Read(this, System.IO.Path.Combine(Folder, Name));
        }

        /// <summary>
        /// CLSID, EXTCLSID, FeatureType and ConfigKeyword are ignored. In a folder workspace the
        /// class is written out at once as an empty shapefile, named without any extension, and
        /// then read back.
        /// </summary>
        public IFeatureClass CreateFeatureClass(string Name, IFields Fields, object CLSID, object EXTCLSID, esriFeatureType FeatureType, string ShapeFieldName, string ConfigKeyword)
        {
            FieldsClass fields = (FieldsClass)Fields;
            GeometryDefClass def = ((FieldClass)fields.get_Field(fields.FindField(ShapeFieldName))).GeometryDef;
            if (Folder == null)
                return new FeatureClass(Name, this, Fields, def.GeometryType, ShapeFieldName);
            FeatureClass featureClass = new FeatureClass(System.IO.Path.GetFileNameWithoutExtension(Name), this, Fields, def.GeometryType, ShapeFieldName);
            DataSourcesFile.ShapefileIO.Write(featureClass, featureClass.FilePath);
            return DataSourcesFile.ShapefileIO.Read(this, featureClass.FilePath);
        }
    }
}

namespace ESRI.ArcGIS.DataSourcesGDB
{
    using ESRI.ArcGIS.Geodatabase;

    public class InMemoryWorkspaceFactoryClass : IWorkspaceFactory
    {
        public IWorkspace OpenFromFile(string fileName, int hWnd)
        {
            throw new NotSupportedException("An in-memory workspace is created, not opened");
        }

        /// <summary>
        /// All arguments are ignored and each call gives a new, empty, unnamed workspace, whereas
        /// ArcGIS creates one under the given name.
        /// </summary>
        public IWorkspaceName Create(string parentDirectory, string Name, object ConnectionProperties, int hWnd)
        {
            return new Workspace(null);
        }
    }
}
