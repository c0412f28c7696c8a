/*
 * Turns the JSON strings kept in plan-sheet cells into typed values: date segments, bar colors and
 * style codes, a show flag and bar text. A list-like cell stores a count and entries keyed "1" up
 * to that count, and GetItems walks those keys in order. GetDates and the public parsers project
 * those entries, and GetText reads optional keys, giving null when the cell or the key is absent.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ExcelPlanAddIn
{
    /// <summary>
    /// 解析进度计划表中的Json单元格
    /// </summary>
    public static class JsonDateParser
    {
        /// <summary>
        /// 解析计划时间、实际时间、横道样式与横道文字
        /// </summary>
        public static PlanBarData GetDateRanges(string planJson, string actualJson, string barStyleJson, string barTextJson)
        {
            // plan must parse to an object with a numeric count, because it is dereferenced and
            // int.Parse'd below. actual and barText are read only through null checks, and a null
            // barStyle makes GetItems yield nothing.
            BaseData plan = JsonConvert.DeserializeObject<BaseData>(planJson);
            BaseData actual = JsonConvert.DeserializeObject<BaseData>(actualJson);
            BaseData barStyle = JsonConvert.DeserializeObject<BaseData>(barStyleJson);
            JsonData barText = JsonConvert.DeserializeObject<JsonData>(barTextJson);

            PlanBarData planBarData = new PlanBarData
            {
                Version = plan.Version,
                Count = int.Parse(plan.Count),
                ShowActualWork = GetText(actual?.AdditionalData, "show"),
                Location = GetText(barText?.AdditionalData, "location"),
                locationText = GetText(barText?.AdditionalData, "text"),
            };
            planBarData.PlanDate.AddRange(GetDates(plan));
            planBarData.ActualDate.AddRange(GetDates(actual));
            // Each style entry is a two-element array, color first and style code second, so
            // BarColors and BarStyles stay index-aligned.
            foreach (JToken item in GetItems(barStyle))
            {
                planBarData.BarColors.Add((int)item[0]);
                planBarData.BarStyles.Add((int)item[1]);
            }
            return planBarData;
        }

        /// <summary>
        /// 解析休息日，每段为首个休息日与最后一个休息日
        /// </summary>
        public static List<(DateTime, DateTime)> GetRestDays(List<string> restdays)
        {
            // Segments from every cell are appended in list order and are not merged or sorted, so
            // overlapping ranges from different cells stay separate entries.
            return restdays.SelectMany(json => GetDates(JsonConvert.DeserializeObject<BaseData>(json))).ToList();
        }

        /// <summary>
        /// 解析说明，各行以换行连接
        /// </summary>
        public static string ParseStringJson(List<string> descriptions)
        {
            // Each entry is cast to a string, and the lines from all cells are joined with "\n" in
            // list order, with no trailing newline.
            return string.Join("\n", descriptions.SelectMany(json => GetItems(JsonConvert.DeserializeObject<BaseData>(json)).Select(item => (string)item)));
        }

        /// <summary>
        /// 解析图例，位置为"行-列"
        /// </summary>
        public static List<(string, string)> ParseInfoSheet(List<string> infoSheet)
        {
            // Each extra key of a cell, a position such as "1-1", is paired with its text; pairs
            // from earlier cells come first.
            return infoSheet.SelectMany(json => JsonConvert.DeserializeObject<JsonData>(json).AdditionalData)
                .Select(item => (item.Key, (string)item.Value)).ToList();
        }

        private static IEnumerable<JToken> GetItems(BaseData data)
        {
            // With count "2" this reads keys "1" and "2". A null cell yields nothing, a missing
            // key throws from the dictionary indexer, and the body runs lazily, only when it is
            // enumerated.
            for (int i = 1; data != null && i <= int.Parse(data.Count); i++)
            {
                yield return data.AdditionalData[i.ToString()];
            }
        }

        private static IEnumerable<(DateTime, DateTime)> GetDates(BaseData data)
        {
            // Entry index 0 is the segment start and index 1 is its end; both are converted by
            // JToken's DateTime cast.
            return GetItems(data).Select(item => ((DateTime)item[0], (DateTime)item[1]));
        }

        private static string GetText(Dictionary<string, JToken> data, string name)
        {
            // An absent cell or key gives null rather than an empty string, so comparisons with
            // "1" or "left" simply fail.
            return data != null && data.TryGetValue(name, out JToken value) ? (string)value : null;
        }
    }
}
