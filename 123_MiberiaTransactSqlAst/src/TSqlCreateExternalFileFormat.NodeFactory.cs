/*
 * Lets the shared AST factory create CREATE EXTERNAL FILE FORMAT nodes. It builds error nodes from
 * either a source location or raw text, and it opens a Builder seeded from an existing node. The
 * error nodes come from the constructors that leave every child null.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Transact.Sql.Ast
{
    public partial class TSqlCreateExternalFileFormat {
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TSqlCreateExternalFileFormat, TSqlCreateExternalFileFormat.Builder> {
            protected override TSqlCreateExternalFileFormat CreateErrorNode(ref LocationInfo location) {
                return new TSqlCreateExternalFileFormat(ref location);
            }

            protected override TSqlCreateExternalFileFormat CreateErrorNode(Sequence<PlainAtom> text) {
                return new TSqlCreateExternalFileFormat(text);
            }

            /// <summary>
            /// The builder starts with the node's name and options, and keeps the node as its
            /// origin.
            /// </summary>
            public override Builder CreateBuilder(TSqlCreateExternalFileFormat node) {
                return new Builder(node);
            }
        }
    }
}
