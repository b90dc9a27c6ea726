/*
 * Holds what a translation pass records about the SQL around a Td_WEEK call: FROM sources, renamed
 * tables and columns, CTE column names and loop names. It answers whether a column reference may
 * read a name changed by a column list. Name sets compare case-insensitively. TableSource
 * describes one FROM item with its correlation name, table names and walked flag. A nested
 * serializer writes and reads every field in one fixed order, so the profile can be stored and
 * rebuilt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Captures source shape visible from the SQL around Td_WEEK usage.
/// </summary>
public sealed class TdWeekSourceProfile
{
    /// <summary>
    /// True when a merge source could read past another UDTF walk so WEEK_UDF must recompute boundaries.
    /// </summary>
    public bool ReadsUnwalkedMergeSource { get; set; }

    /// <summary>
    /// True only when no table, column or CTE column rename was recorded. LoopNames and the source
    /// lists are not consulted.
    /// </summary>
    public bool HasNoColumnListRename
        =>
            RenamedTables.Count == 0 && RenamedColumns.Count == 0 && CteColumns.Count == 0;

    /// <summary>
    /// Treats the last name part as the column. Unless the name resolves, a CTE column match is
    /// enough. Otherwise a one-part name is looked up in RenamedColumns, and a longer name by its
    /// qualifier in RenamedTables. For example, parts [t, c] with resolves true skip the CTE check
    /// and return whether t is a renamed table. Parts [c] with resolves false return true if c is a
    /// CTE column.
    /// </summary>
    public bool MayReadColumnListRename(IReadOnlyList<string> parts, bool resolves)
    {
        // An empty name has no column part, so it never matches.
        if (parts.Count == 0)
            return false;

        var columnName = CommonUtils.StripIdentifierDelimiters(parts[parts.Count - 1]);
        if (!resolves && CteColumns.Contains(columnName))
            return true;

        return parts.Count == 1
            ? RenamedColumns.Contains(columnName)
            : RenamedTables.Contains(CommonUtils.StripIdentifierDelimiters(parts[parts.Count - 2]));
    }

    public HashSet<string> LoopNames { get; } = new(StringComparer.OrdinalIgnoreCase);
    public HashSet<string> RenamedTables { get; } = new(StringComparer.OrdinalIgnoreCase);

    public HashSet<string> RenamedColumns { get; } = new(StringComparer.OrdinalIgnoreCase);

    public HashSet<string> CteColumns { get; } = new(StringComparer.OrdinalIgnoreCase);

    public List<TableSource> Factors { get; } = [];
    public List<TableSource> MergeSources { get; } = [];

    /// <summary>
    /// One source factor named in a SQL FROM clause.
    /// </summary>
    public sealed class TableSource
    {
        /// <summary>
        /// An empty Name never matches, even against an empty qualifier. A true result also tells
        /// the compiler that qualifier is not null.
        /// </summary>
        public bool IsNamed([NotNullWhen(true)] string? qualifier)
            =>
                Name.Length > 0 && string.Equals(Name, qualifier, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Correlation name used by the query, preferring an alias over the table name.
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Table names contributed by this FROM item.
        /// </summary>
        public List<string> TableNames { get; } = [];

        /// <summary>
        /// Sources count as walked unless a caller clears this flag.
        /// </summary>
        public bool IsWalked { get; set; } = true;
    }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    private sealed class TdWeekSourceProfileSerializer : SerializerDelegate<TdWeekSourceProfile>
    {
        public override long Key => 639700000000000002L;
        protected override TdWeekSourceProfile CreateObject(SerializerContext ctx) => new();

        /// <summary>
        /// The write order here must match the read order in Deserialize field for field, or values
        /// land in the wrong properties.
        /// </summary>
        protected override void Serialize(TdWeekSourceProfile node, SerializerContext ctx)
        {
            ctx.Write(node.ReadsUnwalkedMergeSource);
            WriteNames(node.LoopNames, ctx);
            WriteNames(node.RenamedTables, ctx);
            WriteNames(node.RenamedColumns, ctx);
            WriteNames(node.CteColumns, ctx);
            WriteSources(node.Factors, ctx);
            WriteSources(node.MergeSources, ctx);
        }

        protected override void Deserialize(TdWeekSourceProfile node, SerializerContext ctx)
        {
            node.ReadsUnwalkedMergeSource = ctx.Read<bool>();
            ReadNames(node.LoopNames, ctx);
            ReadNames(node.RenamedTables, ctx);
            ReadNames(node.RenamedColumns, ctx);
            ReadNames(node.CteColumns, ctx);
            ReadSources(node.Factors, ctx);
            ReadSources(node.MergeSources, ctx);
        }

        private static void WriteNames(ICollection<string> names, SerializerContext ctx)
            => ctx.Write(names, (name, context) => context.Writer.Write(name));

        private static void ReadNames(ICollection<string> names, SerializerContext ctx)
            => ctx.ReadCollection(_ => names, (_, target, context) =>
                target.Add(context.Reader.ReadString()));

        private static void WriteSources(List<TableSource> sources, SerializerContext ctx)
            => ctx.Write(sources, (source, context) =>
            {
                context.Writer.Write(source.Name);
                context.Writer.Write(source.IsWalked);
                WriteNames(source.TableNames, context);
            });

        private static void ReadSources(List<TableSource> sources, SerializerContext ctx)
            => ctx.ReadCollection(_ => sources, (_, target, context) =>
            {
                var source = new TableSource
                {
                    Name = context.Reader.ReadString(),
                    IsWalked = context.Reader.ReadBoolean(),
                };
                ReadNames(source.TableNames, context);
                target.Add(source);
            });
    }
}
