/*
 * Holds template data read from JSON plus a plain container for bar chart data. BaseData and
 * JsonData bind "version" (BaseData also "count"), and any other JSON properties are kept in
 * AdditionalData through extension data. PlanBarData carries no JSON attributes, and its
 * constructor creates empty lists so callers can add to them without null checks.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace ExcelPlanAddIn
{
    #region 模版数据Json序列化对象
    /// <summary>
    /// Count is a string here, unlike the int Count of PlanBarData.
    /// </summary>
    public class BaseData
    {
        /// <summary>
        /// 解析结果版本
        /// </summary>
        /// <example> "1.0.0" </example>
        [JsonProperty("version")]
        public string Version { get; set; }

        /// <summary>
        /// json文件中的总条数
        /// </summary>
        [JsonProperty("count")]
        public string Count { get; set; }

        /// <summary>
        /// 序列化时捕获多余属性
        /// </summary>
        [JsonExtensionData]
        public Dictionary<string, JToken> AdditionalData { get; set; }
    }

    /// <summary>
    /// Like BaseData but without count, so a "count" property in the JSON ends up in
    /// AdditionalData.
    /// </summary>
    public class JsonData
    {
        /// <summary>
        /// 解析结果版本
        /// </summary>
        /// <example> "1.0.0" </example>
        [JsonProperty("version")]
        public string Version { get; set; }


        /// <summary>
        /// 序列化时捕获多余属性
        /// </summary>
        [JsonExtensionData]
        public Dictionary<string, JToken> AdditionalData { get; set; }
    }

    /// <summary>
    /// 针对柱形数据的Json对象
    /// </summary>
    public class PlanBarData
    {
        public string Version { get; set; }

        public int Count { get; set; }

        /// <summary>
        /// Plan and actual ranges are separate lists of start/finish tuples, and nothing here ties
        /// their lengths to Count or to each other.
        /// </summary>
        public List<(DateTime PlanStart, DateTime PlanFinish)> PlanDate { get; set; }

        public List<(DateTime ActualStart, DateTime ActualFinish)> ActualDate { get; set; }

        public List<int> BarColors { get; set; }

        public List<int> BarStyles { get; set; }

        public string Location { get; set; }

        public string locationText { get; set; }

        public string ShowActualWork { get; set; }

        public PlanBarData()
        {
            PlanDate = new List<(DateTime PlanStart, DateTime PlanFinish)>();
            ActualDate = new List<(DateTime ActualStart, DateTime ActualFinish)>();
            BarColors = new List<int>();
            BarStyles = new List<int>();
        }
    }

    #endregion

}
