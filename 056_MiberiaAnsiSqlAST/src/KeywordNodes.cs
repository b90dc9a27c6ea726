/*
 * Defines two leaf token nodes for the SQL tree: a quantifier keyword (ALL, ANY, SOME) and an
 * operator token that keeps its kind in its own 16-bit field. Either node can be produced
 * implicitly from its enum value, and that conversion goes through SqlEmit.Instance rather than a
 * constructor. Each class takes its node index once from Atom.GetNodeIndex. Each also nests a
 * serializer, exported under the ISerializerDelegate contract, whose Key identifies the class and
 * whose CreateObject makes a bare instance with the parameterless constructor.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.AST 
{
    [Category("Operator", true, false)]
    public class SqlQuantifierAlias: SqlKeyword, IDynamicGrammarElement
    {
        /// <summary>
        /// Returned as the nested Serializer's Key to identify this class.
        /// </summary>
        const long uniqueKey = 639276723486650796L;

        /// <summary>
        /// Private, so only the nested Serializer's CreateObject can build an empty quantifier.
        /// </summary>
        private SqlQuantifierAlias() {}
        
        /// <summary>
        /// Quantifier is cast to Keyword here and back again in GetGrammarElement, so the two enums
        /// share numeric values for the three quantifiers.
        /// </summary>
        internal SqlQuantifierAlias(Quantifier kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {}

        internal SqlQuantifierAlias(string text, Quantifier kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {}

        /// <summary>
        /// The context is not consulted. Any stored kind other than ALL, ANY or SOME throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            return (Quantifier)Kind switch
            {
                Quantifier.All => "ALL",
                Quantifier.Any => "ANY",
                Quantifier.Some => "SOME",
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        public LikeQuantifier GetLikeQuantifier()
        {
            // Only an exact ALL gives LikeQuantifier.All. ANY, SOME and any other kind fall
            // through to Any, so SOME gives Any.
            return Kind == Keyword.All ? LikeQuantifier.All : LikeQuantifier.Any;
        }

        /// <summary>
        /// Allows SqlQuantifierAlias q = Quantifier.Some; the node itself is made by
        /// SqlEmit.Instance.QuantifierAlias.
        /// </summary>
        public static implicit operator SqlQuantifierAlias (Quantifier kind) 
        {
          return SqlEmit.Instance.QuantifierAlias(kind);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.QuantifierAlias; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        /// <summary>
        /// Computed once, when the type is initialised, and shared by every instance through
        /// NodeIndex.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();
        
        /* the Serializer for this class */
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer: Atom.Serializer<SqlQuantifierAlias>
        {
            protected override SqlQuantifierAlias CreateObject(SerializerContext ctx)
            {
                return new SqlQuantifierAlias();
            }
            
            public override long Key { get { return SqlQuantifierAlias.uniqueKey; } }
        }
    }

    public class SqlOperator: SqlAtom, ISqlSynAtom, IOperatorToken
    {
        /// <summary>
        /// SetKind truncates the value to 16 bits, so only operator values from 0 to 65535 are kept
        /// intact.
        /// </summary>
        private ushort kind;
        const long uniqueKey = 639276723486650993L;

        protected SqlOperator() {}

        internal SqlOperator(Operator kind, ref EmitMetadata md)
            : base((int)kind, ref md)
        {}

        internal SqlOperator(string text, Operator kind, ref AtomMetadata md)
            : base(text, (int)kind, ref md)
        {}

        public static implicit operator SqlOperator (Operator value) 
        {
          return SqlEmit.Instance.Operator(value);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.Operator; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        [ExcludeFromCodeCoverage]
        public Operator Kind
        {
            get { return (Operator)kind; }
        }

        [ExcludeFromCodeCoverage]
        protected override int IntKind
        {
            get { return kind; }
        }

        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            // Stores the kind first. The text is looked up through EnumValues.ToText only when
            // getText is true; otherwise the method returns null.
            kind = (ushort)value;
            if (!getText)
            {
                return null;
            }
            return EnumValues.ToText((Operator)kind);
        }

        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            // Equality looks only at the kind field, so any other state held by the base atom is
            // ignored.
            return other is SqlOperator op && op.kind == kind;
        }

        static readonly int nodeIndex = Atom.GetNodeIndex();

        /* the Serializer for this class */
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer: Atom.Serializer<SqlOperator>
        {
            protected override SqlOperator CreateObject(SerializerContext ctx)
            {
                return new SqlOperator();
            }

            public override long Key { get { return SqlOperator.uniqueKey; } }
        }
    }
}
