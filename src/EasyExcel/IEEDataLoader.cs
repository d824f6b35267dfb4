/*
 * Contract that loads a row data collection for a sheet class name.
 */
using UnityEngine;

namespace EasyExcel
{
    /// <summary>
    /// Excel数据读取接口
    /// </summary>
    public interface IEEDataLoader
    {
        EERowDataCollection Load(string sheetClassName);
    }
}
