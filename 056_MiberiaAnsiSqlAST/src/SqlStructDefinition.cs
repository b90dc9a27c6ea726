/*
 * Models a struct definition as an immutable tree node with three children: an opening punctuator,
 * a comma-separated sequence of SqlStructBody entries and a closing punctuator. Generic tree
 * walkers see these children as numbered slots 0 to 2. Internal constructors check that every
 * child is present before storing it, while the protected ones, used by the serializer and by
 * derived types, store whatever they receive. Copy and Replace never mutate this node; they
 * produce new ones through SqlEmit.Instance. The nested Builder collects a new Expressions
 * sequence before it produces a node, and error nodes carry only a location or raw text, with all
 * three children left null.
 */
namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Represents a STRUCT definition: a delimited, comma-separated list of field definitions.
    /// </summary>
    public class SqlStructDefinition : SqlCompound
    {
        /// <summary>
        /// Opening delimiter; Copy and the Builder never replace it, since only Expressions can be
        /// swapped.
        /// </summary>
        public readonly SqlPunctuator Ltype;
        public readonly Zenletia.Common.AST.Sequence<SqlStructBody, SqlComma> Expressions;
        public readonly SqlPunctuator Rtype;

        public const string NodeName = "StructDefinition";

        /// <summary>
        /// Filled by the Factory getter on first access and reused afterwards.
        /// </summary>
        private static SqlStructDefinition.NodeFactory factory;

        /// <summary>
        /// Returned as Key by the nested Serializer.
        /// </summary>
        private const long uniqueKey = 639276723486552381L;

        /// <summary>
        /// Validation sits inside the chained-constructor argument because C# allows no statements
        /// before : this(...). MemberValidation either throws or returns true, so ltype is always
        /// the value passed on. The trailing 0 only selects the overload that assigns the fields.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlStructDefinition(SqlPunctuator ltype, Zenletia.Common.AST.Sequence<SqlStructBody, SqlComma> expressions, SqlPunctuator rtype)
            : this(MemberValidation(ltype, expressions, rtype) ? ltype : null, expressions, rtype, 0)
        {
        }

        /// <summary>
        /// Members are checked in declaration order and only the first null one is reported; with
        /// ltype and rtype both null, the exception's parameter name is "Ltype", not "Rtype".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator ltype, Zenletia.Common.AST.Sequence<SqlStructBody, SqlComma> expressions, SqlPunctuator rtype)
        {
            string missing = ltype is null ? "Ltype" : expressions is null ? "Expressions" : rtype is null ? "Rtype" : null;
            if (missing != null)
            {
                throw new System.ArgumentNullException(missing, "SqlStructDefinition must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns without any null check; Serializer.CreateObject reaches this overload directly,
        /// so deserialized nodes bypass MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlStructDefinition(SqlPunctuator ltype, Zenletia.Common.AST.Sequence<SqlStructBody, SqlComma> expressions, SqlPunctuator rtype, int __filler)
            : base(0)
        {
            Ltype = ltype;
            Expressions = expressions;
            Rtype = rtype;
        }

        /// <summary>
        /// Uses the same validation trick as the location-free constructor, then records the source
        /// location through the base constructor with isError false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlStructDefinition(SqlPunctuator ltype, Zenletia.Common.AST.Sequence<SqlStructBody, SqlComma> expressions, SqlPunctuator rtype, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(ltype, expressions, rtype) ? ltype : null, expressions, rtype)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlStructDefinition(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlPunctuator ltype, Zenletia.Common.AST.Sequence<SqlStructBody, SqlComma> expressions, SqlPunctuator rtype)
            : base(ref locationInfo, false)
        {
            Ltype = ltype;
            Expressions = expressions;
            Rtype = rtype;
        }

        /// <summary>
        /// Lets a derived type choose the error flag itself; the children are not assigned, so they
        /// stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlStructDefinition(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms, as returned by NodeFactory.CreateErrorNode; Ltype,
        /// Expressions and Rtype stay null, so code reading them from such a node must expect null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlStructDefinition(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node for a location, passing isError true; used by NodeFactory.CreateErrorNode,
        /// and the three children stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlStructDefinition(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlStructDefinition(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.StructDefinition;
            }
        }

        /// <summary>
        /// Slot order follows field order: 0 is Ltype, 1 is Expressions and 2 is Rtype. For slot 1
        /// the sequence fills the slot itself instead of being cast to a single atom. Any index
        /// outside 0 to 2 throws, in line with SlotCount returning 3.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Zenletia.Common.AST.Atom)Ltype);
                case 1:
                    return Expressions.Fill(ref slot);
                case 2:
                    return slot.Fill((Zenletia.Common.AST.Atom)Rtype);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlStructDefinition, SqlStructDefinition.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new SqlStructDefinition.NodeFactory());
            }
        }

        /// <summary>
        /// Builds a fresh node with the same delimiters and either the given sequence or, when null
        /// is passed, the current one, so Expressions cannot be cleared through this method.
        /// TrackCopy then links the copy to this node using the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlStructDefinition Copy(Zenletia.Common.AST.Sequence<SqlStructBody, SqlComma> expressions = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlStructDefinition copy = SqlEmit.Instance.CreateStructDefinition(Ltype, expressions ?? Expressions, Rtype);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes each child through ctx.Apply in slot order and combines the results into a new
        /// node, leaving this one untouched.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateStructDefinition(ctx.Apply<SqlPunctuator>(Ltype), ctx.Apply<SqlStructBody, SqlComma>(Expressions), ctx.Apply<SqlPunctuator>(Rtype));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlStructDefinition, SqlStructDefinition.Builder>
        {
            protected override SqlStructDefinition CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlStructDefinition(ref location);
            }

            protected override SqlStructDefinition CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SqlStructDefinition(text);
            }

            public override SqlStructDefinition.Builder CreateBuilder(SqlStructDefinition node)
            {
                return new SqlStructDefinition.Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlStructDefinition>
        {
            public override long Key
            {
                get
                {
                    return SqlStructDefinition.uniqueKey;
                }
            }

            /// <summary>
            /// Writes Ltype, Expressions and Rtype in that order; CreateObject reads them back in
            /// the same order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(SqlStructDefinition node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<SqlPunctuator>(node.Ltype);
                Zenletia.Common.AST.SequenceExt.Serialize<SqlStructBody, SqlComma>(node.Expressions, ctx);
                ctx.Write<SqlPunctuator>(node.Rtype);
            }

            protected override SqlStructDefinition CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlStructDefinition((SqlPunctuator)ctx.Read(), Zenletia.Common.AST.Sequence<SqlStructBody, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Only Expressions is editable here; when an origin node exists, its delimiters are
        /// carried over by Origin.Copy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlStructDefinition>
        {
            private Zenletia.Common.AST.Sequence<SqlStructBody, SqlComma> expressions;
            private Zenletia.Common.AST.SequenceBuilder<SqlStructBody, SqlComma> expressionsBuilder;

            /// <summary>
            /// When seeded from an existing node, the builder starts from that node's sequence; the
            /// sequence builder is not created until ExpressionsBuilder is read.
            /// </summary>
            public Builder(SqlStructDefinition origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    expressions = origin.Expressions;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.StructDefinition;
                }
            }

            public Zenletia.Common.AST.SequenceBuilder<SqlStructBody, SqlComma> ExpressionsBuilder
            {
                get
                {
                    // Lazily wraps the current expressions in a sequence builder and keeps it, so
                    // successive edits through this property accumulate on the same builder.
                    return expressionsBuilder ?? (expressionsBuilder = CreateSequenceBuilder<SqlStructBody, SqlComma>(expressions));
                }
            }

            public Zenletia.Common.AST.Sequence<SqlStructBody, SqlComma> Expressions
            {
                get
                {
                    return expressions;
                }
                set
                {
                    // Assigning a whole sequence marks the builder modified and drops any sequence
                    // builder, so edits made earlier through ExpressionsBuilder are discarded
                    // rather than merged.
                    expressions = value;
                    SetModified();
                    expressionsBuilder = null;
                }
            }

            /// <summary>
            /// When ExpressionsBuilder has been used, its Build() result wins over the expressions
            /// field. With an origin, the result is a copy that keeps the origin's delimiters.
            /// Without one, SqlEmit.Instance.StructDefinition receives only the sequence and
            /// Comments. An ArgumentNullException raised there is rethrown as the exception that
            /// GetMissingMemberException returns.
            /// </summary>
            protected override SqlStructDefinition BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(((Zenletia.Common.AST.BaseBuilder<Zenletia.Common.AST.Sequence<SqlStructBody, SqlComma>>)expressionsBuilder)?.Build() ?? expressions, CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.StructDefinition(((Zenletia.Common.AST.BaseBuilder<Zenletia.Common.AST.Sequence<SqlStructBody, SqlComma>>)expressionsBuilder)?.Build() ?? expressions, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
