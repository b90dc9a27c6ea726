/*
 * Holds the seven results of translating an import path into a PUT file expression and its COPY
 * source, and registers a serializer for the record. Serialize writes the components in
 * constructor order and CreateObject reads them back in that same order, so both lists must change
 * together.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Immutable record containing all components needed for a Snowflake PUT statement.
    /// Encapsulates file path translation results including both raw Bash form and Snowflake-compatible form.
    /// </summary>
    public sealed record TdsPathInformation(
        ISfFile PutPathExpression,
        SqlTableOrQueryFactor CopyFromStage,
        SfNameExprValue FilesClause,
        string SnowflakeFileName,
        bool IsOnlyBashVariable,
        bool ContainsLocalVariables,
        bool ContainsBashVariables)
    {
        /// <summary>
        /// It is exported as an ISerializerDelegate so that MEF composition can find it without a
        /// direct reference.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        private sealed class TdsPathInformationSerializer : SerializerDelegate<TdsPathInformation>
        {
            /// <summary>
            /// This fixed key ties the delegate to TdsPathInformation data.
            /// </summary>
            public override long Key => 639210262530000001L;

            /// <summary>
            /// Each Read returns the next written value and is cast to the type Serialize wrote at
            /// that position, so any reordering breaks the casts.
            /// </summary>
            protected override TdsPathInformation CreateObject(SerializerContext ctx)
            {
                var putPathExpression = (ISfFile)ctx.Read();
                var copyFromStage = (SqlTableOrQueryFactor)ctx.Read();
                var filesClause = (SfNameExprValue)ctx.Read();
                var snowflakeFileName = (string)ctx.Read();
                var isOnlyBashVariable = (bool)ctx.Read();
                var containsLocalVariables = (bool)ctx.Read();
                var containsBashVariables = (bool)ctx.Read();

                return new TdsPathInformation(
                    putPathExpression,
                    copyFromStage,
                    filesClause,
                    snowflakeFileName,
                    isOnlyBashVariable,
                    containsLocalVariables,
                    containsBashVariables);
            }

            protected override void Serialize(TdsPathInformation node, SerializerContext ctx)
            {
                ctx.Write<ISfFile>(node.PutPathExpression);
                ctx.Write<SqlTableOrQueryFactor>(node.CopyFromStage);
                ctx.Write<SfNameExprValue>(node.FilesClause);
                ctx.Write<string>(node.SnowflakeFileName);
                ctx.Write<bool>(node.IsOnlyBashVariable);
                ctx.Write<bool>(node.ContainsLocalVariables);
                ctx.Write<bool>(node.ContainsBashVariables);
            }

            /// <summary>
            /// It is left empty because the record is immutable and CreateObject has already passed
            /// every component to the constructor.
            /// </summary>
            protected override void Deserialize(TdsPathInformation node, SerializerContext ctx)
            {
            }
        }
    }
}
