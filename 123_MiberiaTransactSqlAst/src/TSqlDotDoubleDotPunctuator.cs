/*
 * Represents the T-SQL dot-double-dot punctuator as an operator atom. Both constructors cast a
 * DotDoubleDotOperator kind to the base Operator type and hand it, with either parsed text and
 * atom metadata or emit metadata, to TSqlOperator. An implicit conversion lets a bare kind stand
 * wherever the punctuator is expected by routing through TSqlEmit. A nested Serializer, exported
 * as an ISerializerDelegate, creates empty instances and identifies itself with a fixed key.
 */
using AtomMetadata = Zenletia.Common.AST.AtomMetadata;
using EmitMetadata = Zenletia.Common.AST.EmitMetadata;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Comments = Zenletia.Common.AST.Comments;
using PlainAtom = Zenletia.Common.AST.PlainAtom;
using SerializerContext = Zenletia.Common.Serialization.SerializerContext;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlDotDoubleDotPunctuator : TSqlOperator, IUnfixedAtom
    {
        /// <summary>
        /// Returned by the nested Serializer's Key property.
        /// </summary>
        const long uniqueKey = 639276723842744165L;

        /// <summary>
        /// Constructor for serialization
        /// </summary>
        protected TSqlDotDoubleDotPunctuator() { }

        internal TSqlDotDoubleDotPunctuator(string text, DotDoubleDotOperator kind, ref AtomMetadata md)
            : base(text, (Operator)kind, ref md)
        {
        }

        internal TSqlDotDoubleDotPunctuator(DotDoubleDotOperator kind, ref EmitMetadata md)
            : base((Operator)kind, ref md)
        {
        }

        public static implicit operator TSqlDotDoubleDotPunctuator(DotDoubleDotOperator kind)
        {
            // A default Comments value is passed, so the punctuator is emitted without any
            // supplied comments.
            Comments comments = default(Comments);
            return TSqlEmit.Instance.DotDoubleDotPunctuator(kind, comments);
        }

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get { return TSqlConstants.DotDoubleDotPunctuator; }
        }

        [ExcludeFromCodeCoverage()]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        /// <summary>
        /// Computed once, during type initialization, through Atom.GetNodeIndex; NodeIndex returns
        /// this cached value on every call.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TSqlDotDoubleDotPunctuator>
        {
            protected override TSqlDotDoubleDotPunctuator CreateObject(SerializerContext ctx)
            {
                // Uses the protected parameterless constructor, so the object starts out empty.
                return new TSqlDotDoubleDotPunctuator();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
}
