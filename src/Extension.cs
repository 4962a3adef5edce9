/*
 * Converts between lists of ComplexEntryItem used as JSON templates and actual data from JSON or a
 * DataRow. Inport fills each item's Data in place, keyed by item name. String items take text.
 * Object items fill their nested item list through Mapping. Array items rebuild their rows from
 * the first row as a template. Export walks the same shape back into a JObject. Clone and Mapping
 * are the shared helpers for nested values, and ToListArray flattens a JObject into key/value
 * pairs.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Common.Complex
{
    public static class Extension
    {
        /// <summary>
        /// 複製列表
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static List<ComplexEntryItem> Clone(this List<ComplexEntryItem> list)
        {
            var result = new List<ComplexEntryItem>();

            // A null list yields an empty list, not null.
            list?.ForEach(x =>
            {
                // Only Name and Type are carried over and Data is set to null, so the copy is an
                // empty template of new objects not shared with the source.
                result.Add(new ComplexEntryItem(x.Name, null, x.Type));
            });

            return result;
        }


        /// <summary>
        /// Fills each item's Data in place with the text of the same-named property and returns the
        /// same list. A missing property gives "". A null jObject leaves every item untouched. A
        /// nested value is stored as its JSON text.
        /// </summary>
        public static List<ComplexEntryItem> Mapping(this List<ComplexEntryItem> objList, JObject jObject)
        {
            if (jObject != null)
            {
                objList?.ForEach(x =>
                    {
                        var value = jObject[x.Name];
                        x.Data = value == null ? "" : value.ToString();
                    });
            }

            return objList;
        }


        public static List<List<ComplexEntryItem>> Mapping(this List<List<ComplexEntryItem>> aryList, JArray jArray)
        {
            // A null or empty array leaves the list as it was, template row included.
            if (jArray != null && jArray.Count > 0)
            {
                // The first row is the template for every row, so the list must hold at least one
                // row; cloning it before Clear keeps its names and types after the list is
                // emptied.
                var model = Clone(aryList[0]);

                aryList.Clear();
                for (int i = 0; i < jArray.Count; i++)
                {
                    // Cloning per element gives each row its own items, e.g. a 3-element array
                    // yields 3 rows; an element that is not a JSON object maps as null, so that
                    // row's items keep null Data.
                    aryList.Add(Clone(model).Mapping(jArray[i] as JObject));
                }
            }

            return aryList;
        }


        /// <summary>
        /// 將 JObject 內的值，一一對應到 List 中
        /// </summary>
        /// <param name="List"></param>
        /// <param name="jObject"></param>
        /// <returns></returns>
        public static List<ComplexEntryItem> Inport(this List<ComplexEntryItem> List, JObject jObject)
        {
            List?.ForEach(x =>
            {
                var value = jObject?[x.Name];
                switch (x.Type)
                {
                    case ComplexEntryType.String:
                        // Unlike Mapping, a missing property leaves null here rather than "".
                        x.Data = value != null ? value.ToString() : null;
                        break;

                    // Object and Array items must already hold their nested template as Data,
                    // which is filled in place rather than replaced.
                    case ComplexEntryType.Object:
                        (x.Data as List<ComplexEntryItem>).Mapping(value as JObject);
                        break;

                    case ComplexEntryType.Array:
                        (x.Data as List<List<ComplexEntryItem>>).Mapping(value as JArray);
                        break;

                }
            });

            return List;
        }

        /// <summary>
        /// 將字串轉換為 JsonData，再將結果放到指定的 List 中
        /// </summary>
        /// <param name="List"></param>
        /// <param name="Json"></param>
        /// <returns></returns>
        public static List<ComplexEntryItem> Inport(this List<ComplexEntryItem> List, string Json)
        {
            // Parses the text and hands the result to the JObject overload.
            return List.Inport(JsonConvert.DeserializeObject<JObject>(Json));
        }


        /// <summary>
        /// 將 DataRow 內的值，一一對應到 List 中(Scheme業務專用)
        /// </summary>
        /// <param name="List"></param>
        /// <param name="Row"></param>
        /// <returns></returns>
        public static List<ComplexEntryItem> Inport(this List<ComplexEntryItem> List, DataRow Row)
        {
            List?.ForEach(x =>
            {
                // Failures are caught per item, so a bad column only logs its message and the
                // remaining items are still filled.
                try
                {
                    // A column absent from the table gives an empty string rather than an error.
                    var value = Row.Table.Columns.Contains(x.Name) ? Row[x.Name].ToString() : "";
                    switch (x.Type)
                    {
                        case ComplexEntryType.String:
                            x.Data = value;
                            break;

                        // For nested items the column is expected to hold JSON text, parsed here
                        // before mapping.
                        case ComplexEntryType.Object:
                            (x.Data as List<ComplexEntryItem>).Mapping(JsonConvert.DeserializeObject<JObject>(value));
                            break;

                        case ComplexEntryType.Array:
                            (x.Data as List<List<ComplexEntryItem>>).Mapping(JsonConvert.DeserializeObject<JArray>(value));
                            break;

                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            });

            return List;
        }


        /// <summary>
        /// 將 List 中的值轉換為 JObject
        /// </summary>
        /// <param name="List"></param>
        /// <returns></returns>
        public static JObject Export(this List<ComplexEntryItem> List)
        {
            // Names must be unique within one level, as JObject.Add rejects a repeated property
            // name.
            var result = new JObject();

            // Turns one flat item list into a JObject with one property per item and its Data as
            // value; a null list gives an empty object.
            Func<List<ComplexEntryItem>, JObject> CreateObject = array => {

                var obj = new JObject();

                array?.ForEach(p =>
                {
                    obj.Add(new JProperty(p.Name, p.Data));
                });

                return obj;
            };

            List?.ForEach(x =>
            {
                switch (x.Type)
                {
                    case ComplexEntryType.String:
                        // Data that is not a string is written as null.
                        result.Add(new JProperty(x.Name, x.Data as string));
                        break;

                    case ComplexEntryType.Object:
                        result.Add(new JProperty(x.Name, CreateObject(x.Data as List<ComplexEntryItem>)));
                        break;

                    case ComplexEntryType.Array:

                        // Each row becomes one object in the array, the reverse of the row
                        // rebuilding done by Mapping.
                        var array = new JArray();

                        (x.Data as List<List<ComplexEntryItem>>).ForEach(i =>
                        {
                            array.Add(CreateObject(i));

                        });

                        result.Add(new JProperty(x.Name, array));

                        break;

                }

            });

            return result;
        }


        /// <summary>
        /// One pair per top-level property, holding the key and the value's text; nested objects or
        /// arrays become their JSON text, not further pairs.
        /// </summary>
        public static List<string[]> ToListArray(this JObject jObject)
        {
            var result = new List<string[]>();
            foreach (var item in jObject)
            {
                result.Add(new string[] { item.Key, item.Value.ToString() });
            }

            return result;
        }

    }
}
