/*
 * Defines a keyword atom that can serve as a trigger clause; its kind is a
 * TriggerExecutionStatusKeyword enum value cast to Keyword for the base TdKeyword. It can be
 * created from raw text, from emit metadata, or implicitly from an enum value through TdEmit, and
 * it serializes under its own key.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Visitor;

    /// <summary>
    /// TdTriggerExecutionStatusKeyword class.
    /// </summary>
    public class TdTriggerExecutionStatusKeyword : TdKeyword, ISqlTriggerClause
    {
        // Unique key for serialization purposes.
        private const long uniqueKey = 639276723624460256L;

        /// <summary>
        /// Called only by Serializer.CreateObject.
        /// </summary>
        private TdTriggerExecutionStatusKeyword()
        {
        }

        internal TdTriggerExecutionStatusKeyword(TriggerExecutionStatusKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        internal TdTriggerExecutionStatusKeyword(string text, TriggerExecutionStatusKeyword kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Lets an enum value stand where this keyword is expected; the conversion passes a default
        /// Comments value to TdEmit.
        /// </summary>
        public static implicit operator TdTriggerExecutionStatusKeyword(TriggerExecutionStatusKeyword kind)
        {
            var md = default(Comments);
            return TdEmit.Instance.TriggerExecutionStatusKeyword(kind, md);
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.TriggerExecutionStatusKeyword;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        /// <summary>
        /// Computed once by GetNodeIndex when the type is initialized, then returned by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdTriggerExecutionStatusKeyword>
        {
            protected override TdTriggerExecutionStatusKeyword CreateObject(SerializerContext ctx)
            {
                return new TdTriggerExecutionStatusKeyword();
            }

            public override long Key
            {
                get
                {
                    return TdTriggerExecutionStatusKeyword.uniqueKey;
                }
            }

        }
    }
}
