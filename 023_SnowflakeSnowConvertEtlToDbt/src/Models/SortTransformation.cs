/*
 * Defines a sort key (column, direction, data type) and a sort node that holds the ordered sort
 * columns, a duplicate-elimination flag and a flag for non-default comparison settings.
 */
using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;

namespace Snowflake.SnowConvert.EtlToDbt.Models
{
    public class SorterKeySpecifier
    {
        public string ColumnName { get; }
        public OrderDirection Direction { get; }

        public string DataType { get; }

        /// <summary>
        /// All three values are fixed here and have no setters, and no arguments are checked.
        /// </summary>
        public SorterKeySpecifier(string columnName, OrderDirection direction, string dataType)
        {
            ColumnName = columnName;
            Direction = direction;
            DataType = dataType;
        }
    }

    public class SortTransformation : Transformation
    {
        public IReadOnlyList<OrderSpecifier> SortColumns { get; set; } = Array.Empty<OrderSpecifier>();
        public bool EliminateDuplicates { get; set; }
        public bool HasNonDefaultComparisonFlags { get; set; }
    }
}
