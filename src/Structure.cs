/*
 * Describes the expected shape of a document record as a list of ComplexEntryItem templates for
 * Extension's Inport and Export to fill and write. Plain fields hold one value each. Object fields
 * list the sub-fields of a nested JSON object. Array fields hold a single template row that is
 * cloned per element. Name and Data let a named template list be carried around as one object.
 */
using System;
using System.Collections.Generic;

namespace Common.Complex
{
    public class Structure
    {
        /// <summary>
        /// 名稱
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 資料包
        /// </summary>
        public List<ComplexEntryItem> Data { get; set; }
        
        public void aa()
        {
           
        }

        /// <summary>
        /// Builds a fresh list on every get, so filling one copy in place through Inport does not
        /// leak into the next caller's template.
        /// </summary>
        public static List<ComplexEntryItem> Standard
        {
            get
            {
                var result = new List<ComplexEntryItem>();

                result.Add(new ComplexEntryItem("doc_Type"));
                result.Add(new ComplexEntryItem("title"));
                // An Array item carries one row listing the per-element fields, e.g. input with
                // two authors maps to two rows of these five items each, and Export writes them
                // back as two objects.
                result.Add(new ComplexEntryItem("author_Json")
                {
                    Type = ComplexEntryType.Array,
                    Data = new List<List<ComplexEntryItem>>()
                    {
                        new List<ComplexEntryItem>()
                        {
                            new ComplexEntryItem("author"),
                            new ComplexEntryItem("email"),
                            new ComplexEntryItem("organ"),
                            new ComplexEntryItem("organ_name"),
                            new ComplexEntryItem("organ_id")
                        }
                    }
                });
                // Plain fields like these take their value straight from the same-named property
                // or column.
                result.Add(new ComplexEntryItem("subject"));
                result.Add(new ComplexEntryItem("description"));
                result.Add(new ComplexEntryItem("location"));
                // Same array pattern with a two-field row, so each element yields a row holding
                // db_name and category.
                result.Add(new ComplexEntryItem("db_json")
                {
                    Type=ComplexEntryType.Array,
                    Data = new List<List<ComplexEntryItem>>()
                    {
                        new List<ComplexEntryItem>()
                        {
                            new ComplexEntryItem("db_name"),
                            new ComplexEntryItem("category")
                        }
                    }
                });
               // Object items read only the listed sub-fields from the same-named nested object;
               // other properties of that object are ignored, and a listed one that is missing
               // becomes "".
               result.Add(new ComplexEntryItem("publish_json")
                {
                    Type=ComplexEntryType.Object,
                    Data = new List<ComplexEntryItem>()
                    {
                        new ComplexEntryItem("publisher_name"),
                        new ComplexEntryItem("publisher_id"), 
                        new ComplexEntryItem("publish_time"),
                        new ComplexEntryItem("year"),
                        new ComplexEntryItem("month"),
                        new ComplexEntryItem("identifier")
                    }
                });
               result.Add(new ComplexEntryItem("series_json")
               {
                   Type = ComplexEntryType.Object,
                   Data = new List<ComplexEntryItem>()
                    {
                        new ComplexEntryItem("series_name"),
                        new ComplexEntryItem("series_id"),
                        new ComplexEntryItem("special_no"),
                        new ComplexEntryItem("vol"),
                        new ComplexEntryItem("issue"),
                        new ComplexEntryItem("sponsor"),
                        new ComplexEntryItem("meeting_name"),
                        new ComplexEntryItem("meeting_id")
                    }
               });
               // Even with a single field this stays a nested object, so input must supply
               // fulltext_json as an object holding reference.
               result.Add(new ComplexEntryItem("fulltext_json")
               {
                   Type = ComplexEntryType.Object,
                   Data = new List<ComplexEntryItem>()
                    {
                        new ComplexEntryItem("reference")
                    }
               });

               // Export writes this as a nested object with source and ref_page, mirroring how it
               // is read.
               result.Add(new ComplexEntryItem("source_json")
               {
                   Type = ComplexEntryType.Object,
                   Data = new List<ComplexEntryItem>()
                    {
                        new ComplexEntryItem("source"),
                        new ComplexEntryItem("ref_page")
                    }
               });

                return result;
            }
        }


    }
}
