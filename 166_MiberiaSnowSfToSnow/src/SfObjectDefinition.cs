/*
 * Tells the assessment how to classify Snowflake syntax trees: which node name is the root, and
 * which statement node names count as top-level objects or queries, with the kind for each. Keys
 * come from typeof(...).Name, so they are simple class names without namespaces.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.SfToSnow
{
    [Export("Snowflake", typeof(IObjectDefinition))]
    public class SfObjectDefinition : ObjectDefinition
    {
        public override string SourceLanguage => "Snowflake";

        /// <summary>
        /// The getter builds a new set on every read, so changes to a returned set are lost. The
        /// dictionaries and sets below are created once per instance.
        /// </summary>
        public override HashSet<string> RootType => new HashSet<string>
        {
            "SfsUnit",
        };
        /// <summary>
        /// The generic Sql and the Sf-specific procedure and function nodes map to the same kinds.
        /// Dynamic tables count as tables. Tasks, streams, stages, file formats, masking policies
        /// and tags are listed but marked Unknown. Two types with the same simple name would make
        /// this initializer throw on the duplicate key.
        /// </summary>
        public override Dictionary<string, TopLevelType> TopLevelObjectTypeNames { get; } = new Dictionary<string, TopLevelType>()
        {
            { typeof(SqlCreateTable).Name, TopLevelType.Table},
            { typeof(SqlCreateExternalTable).Name, TopLevelType.ExternalTable},
            { typeof(SqlCreateView).Name, TopLevelType.View},
            { typeof(SqlCreateProcedure).Name, TopLevelType.Procedure},
            { typeof(SqlCreateFunction).Name, TopLevelType.Function},
            { typeof(SfCreateProcedure).Name, TopLevelType.Procedure},
            { typeof(SfCreateFunction).Name, TopLevelType.Function},
            { typeof(SfCreateSchema).Name, TopLevelType.Schema},
            { typeof(SfCreateStandardDatabase).Name, TopLevelType.Database},
            { typeof(SfCreateSequence).Name, TopLevelType.Sequence},
            { typeof(SfCreateTask).Name,TopLevelType.Unknown},
            { typeof(SfCreateStream).Name,TopLevelType.Unknown},
            { typeof(SfCreateStage).Name,TopLevelType.Unknown},
            { typeof(SfCreateFileFormat).Name,TopLevelType.Unknown},
            { typeof(SfCreateDynamicTable).Name,TopLevelType.Table},
            { typeof(SfCreateMaskingPolicy).Name,TopLevelType.Unknown},
            { typeof(SfCreateTag).Name,TopLevelType.Unknown},

        };

        /// <summary>
        /// Set operation nodes are classed as Select, the same as plain selects.
        /// </summary>
        public override Dictionary<string, TopLevelType> TopLevelQueryTypeNames { get; } = new Dictionary<string, TopLevelType>()
        {
            { typeof(SqlInsertStatement).Name,TopLevelType.Insert},
            { typeof(SqlDeleteStatement).Name,TopLevelType.Delete},
            { typeof(SqlUpdateStatement).Name,TopLevelType.Update},
            { typeof(SqlSelect).Name,TopLevelType.Select},
            { typeof(SqlSetOperation).Name,TopLevelType.Select},
            { typeof(SqlMergeStatement).Name,TopLevelType.Merge},
        };



        /// <summary>
        /// Both sets start empty and nothing here adds to them.
        /// </summary>
        public override HashSet<string> SupportedTopLevelCodeUnitNodes { get; } = new HashSet<string>();
        public override HashSet<string> UnsupportedTopLevelCodeUnitNodes { get; } = new HashSet<string>();
    }
}
