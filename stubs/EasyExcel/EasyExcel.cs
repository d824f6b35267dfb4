// Stand-in for the EasyExcel runtime (EasyExcel): the data manager, the row base class, the row
// collection and a default loader. The tables ship as JSON arrays under the game's Resources folder
// (Resources/Config2/<row class name>.json) instead of Excel-built assets.
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace EasyExcel
{
    /// <summary>One row of a table; the generated row classes give their key.</summary>
    public abstract class EERowData
    {
        public abstract int GetKey();
    }

    /// <summary>The rows of one table, in table order, and by key (the first row of a key wins).</summary>
    public class EERowDataCollection
    {
        public readonly List<EERowData> Rows = new List<EERowData>();
        private readonly Dictionary<int, EERowData> byKey = new Dictionary<int, EERowData>();

        public void AddData(EERowData row)
        {
            Rows.Add(row);
            if (!byKey.ContainsKey(row.GetKey()))
                byKey.Add(row.GetKey(), row);
        }

        public EERowData GetData(int key)
        {
            EERowData row;
            return byKey.TryGetValue(key, out row) ? row : null;
        }
    }

    /// <summary>Labels an enum value (used by EELang).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumLabelAttribute : Attribute
    {
        public readonly string Label;

        public EnumLabelAttribute(string label)
        {
            Label = label;
        }
    }

    /// <summary>
    /// Default loader: reads Resources/Config2/&lt;class name&gt; (a JSON array of rows) into the
    /// row class of that name in EasyExcelGenerated. Null when the table or class is missing.
    /// </summary>
    public class EEResourcesDataLoader : IEEDataLoader
    {
        public const string Folder = "Config2/";

        public EERowDataCollection Load(string sheetClassName)
        {
            Type rowType = typeof(EERowData).Assembly.GetType(EEDataManager.GeneratedNamespace + "." + sheetClassName);
            TextAsset asset = Resources.Load<TextAsset>(Folder + sheetClassName);
            if (rowType == null || asset == null)
            {
                Debug.LogError("EasyExcel: no table " + Folder + sheetClassName);
                return null;
            }
            var rows = (IList)JsonConvert.DeserializeObject(asset.text, typeof(List<>).MakeGenericType(rowType));
            var collection = new EERowDataCollection();
            foreach (EERowData row in rows)
                collection.AddData(row);
            return collection;
        }
    }

    /// <summary>Loads every table whose row class is in EasyExcelGenerated and serves its rows.</summary>
    public class EEDataManager
    {
        public const string GeneratedNamespace = "EasyExcelGenerated";

        private readonly IEEDataLoader loader;
        private readonly Dictionary<Type, EERowDataCollection> tables = new Dictionary<Type, EERowDataCollection>();

        public EEDataManager(IEEDataLoader loader = null)
        {
            this.loader = loader ?? new EEResourcesDataLoader();
        }

        /// <summary>(Re)loads all tables.</summary>
        public void Load()
        {
            tables.Clear();
            foreach (Type type in typeof(EERowData).Assembly.GetTypes())
            {
                if (type.Namespace != GeneratedNamespace || type.IsAbstract || !type.IsSubclassOf(typeof(EERowData)))
                    continue;
                EERowDataCollection collection = loader.Load(type.Name);
                if (collection != null)
                    tables[type] = collection;
            }
        }

        /// <summary>The rows in table order; empty when the table is not loaded.</summary>
        public List<T> GetList<T>() where T : EERowData
        {
            var list = new List<T>();
            EERowDataCollection collection;
            if (tables.TryGetValue(typeof(T), out collection))
                foreach (EERowData row in collection.Rows)
                    list.Add((T)row);
            return list;
        }

        /// <summary>The row with this key, or null.</summary>
        public T Get<T>(int key) where T : EERowData
        {
            EERowDataCollection collection;
            return tables.TryGetValue(typeof(T), out collection) ? (T)collection.GetData(key) : null;
        }
    }
}
