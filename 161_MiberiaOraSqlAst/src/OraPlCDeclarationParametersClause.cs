/*
 * Represents a parenthesized, comma-separated list clause introduced by a keyword, as an immutable
 * syntax-tree node. It has four required children: the keyword, a left punctuator, the separated
 * sequence and a right punctuator. The internal constructors check all four for null before
 * chaining to protected constructors that only assign fields, and other protected constructors
 * build error nodes from a location or raw text for the nested factory. The constructors, GetSlot
 * and the serializer all use the same child order. Copy and Replace rebuild the node through
 * OraEmit. The nested Builder edits only the list, either by replacing it whole or through a
 * sequence builder it creates on demand.
 */
using Miberia.AnsiSql.AST;
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraPlCDeclarationParametersClause : OraCompound
    {
        public readonly SqlKeyword Parameters;
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// Parameters separated by commas; this child fills slot 2, between the two punctuators.
        /// </summary>
        public readonly Sequence<OraPlCDeclarationExternalParameter, SqlComma> ParametersList;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "PlCDeclarationParametersClause";

        [ExcludeFromCodeCoverage]
        internal OraPlCDeclarationParametersClause(SqlKeyword parameters, SqlPunctuator lpar, Sequence<OraPlCDeclarationExternalParameter, SqlComma> parametersList, SqlPunctuator rpar)
            : this(MemberValidation(parameters, lpar, parametersList, rpar)
                        ? parameters
                        : default , lpar, parametersList, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword parameters, SqlPunctuator lpar, Sequence<OraPlCDeclarationExternalParameter, SqlComma> parametersList, SqlPunctuator rpar)
        {
            // The chained conditional reports only the first null member in declaration order. For
            // example, with lpar and rpar both null, the exception names "Lpar". Because the
            // method throws or returns true, the calling constructors always forward the arguments
            // unchanged.
            var nullMember =
                                    parameters == null ? "Parameters" :
                                    lpar == null ? "Lpar" :
                                    parametersList == null ? "ParametersList" :
                                    rpar == null ? "Rpar" :null;
            if (nullMember != null)
            {
                throw new System.ArgumentNullException(nullMember, "OraPlCDeclarationParametersClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns without checking. The unused int only keeps this signature apart from the
        /// internal four-argument constructor, and the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlCDeclarationParametersClause(SqlKeyword parameters, SqlPunctuator lpar, Sequence<OraPlCDeclarationExternalParameter, SqlComma> parametersList, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            Parameters = parameters;
            Lpar = lpar;
            ParametersList = parametersList;
            Rpar = rpar;
        }

        /// <summary>
        /// Runs the same null check as the four-argument constructor, then chains to the
        /// location-aware protected constructor, which passes isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlCDeclarationParametersClause(SqlKeyword parameters, SqlPunctuator lpar, Sequence<OraPlCDeclarationExternalParameter, SqlComma> parametersList, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(parameters, lpar, parametersList, rpar)
                        ? parameters
                        : default, lpar, parametersList, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlCDeclarationParametersClause(ref LocationInfo locationInfo, SqlKeyword parameters, SqlPunctuator lpar, Sequence<OraPlCDeclarationExternalParameter, SqlComma> parametersList, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            Parameters = parameters;
            Lpar = lpar;
            ParametersList = parametersList;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlCDeclarationParametersClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlCDeclarationParametersClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor: it passes isError true and leaves all four fields unset. The
        /// factory uses it to build error nodes from a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlCDeclarationParametersClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlCDeclarationParametersClause(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.PlCDeclarationParametersClause; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes follow field order, 0 to 3. The list at index 2 fills the slot through its
            // own Fill method, and any other index, negative ones included, reaches the default
            // branch and throws.
            switch (index)
            {            case 0:
                return slot.Fill(Parameters);
            case 1:
                return slot.Fill(Lpar);
            case 2:
                return ParametersList.Fill(ref slot);
            case 3:
                return slot.Fill(Rpar);
            default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of indexes GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraPlCDeclarationParametersClause, OraPlCDeclarationParametersClause.Builder>
        {
            protected override OraPlCDeclarationParametersClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlCDeclarationParametersClause(ref location);
            }

            protected override OraPlCDeclarationParametersClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlCDeclarationParametersClause(text);
            }

            public override OraPlCDeclarationParametersClause.Builder CreateBuilder(OraPlCDeclarationParametersClause node)
            {
                return new OraPlCDeclarationParametersClause.Builder(node);
            }
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlCDeclarationParametersClause, OraPlCDeclarationParametersClause.Builder> Factory
        {
            // The factory is built on the first read and cached in the static field above.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlCDeclarationParametersClause>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraPlCDeclarationParametersClause node, SerializerContext ctx)
            {
                // Children are written in slot order, and CreateObject must read them back in the
                // same order.
                ctx.Write<SqlKeyword>(node.Parameters);
                ctx.Write<SqlPunctuator>(node.Lpar);
                node.ParametersList.Serialize(ctx);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }

            protected override OraPlCDeclarationParametersClause CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the ctx.Read calls run in the order
                // WriteChildren used: keyword, left punctuator, list, right punctuator. The
                // resulting node skips the null check.
                return new OraPlCDeclarationParametersClause((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<OraPlCDeclarationExternalParameter, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        const long uniqueKey = 639276723780306868;

        [ExcludeFromCodeCoverage]
        public OraPlCDeclarationParametersClause Copy(Sequence<OraPlCDeclarationExternalParameter, SqlComma> parametersList = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null parametersList, which is the default, keeps the current list, and the keyword
            // and both punctuators always come from this node. So Copy() with no arguments
            // rebuilds an equivalent node, and TrackCopy links it to the token source.
            var ret = OraEmit.Instance.CreatePlCDeclarationParametersClause(Parameters, Lpar, parametersList ?? ParametersList, Rpar);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, including the list with its element and separator types, passes through
            // the replacer context before the new node is built.
            return OraEmit.Instance.CreatePlCDeclarationParametersClause(ctx.Apply(Parameters), ctx.Apply(Lpar), ctx.Apply<OraPlCDeclarationExternalParameter, SqlComma>(ParametersList), ctx.Apply(Rpar));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlCDeclarationParametersClause>
        {
            /// <summary>
            /// The list can come from two places: this field, set whole through ParametersList, or
            /// the sequence builder below once it exists.
            /// </summary>
            Sequence<OraPlCDeclarationExternalParameter, SqlComma> parametersList;
            SequenceBuilder<OraPlCDeclarationExternalParameter, SqlComma> parametersListBuilder;

            public Builder(OraPlCDeclarationParametersClause origin = null)
                : base(origin)
            {
                if (origin != null) {
                    parametersList = origin.ParametersList;
                }
            }

            public override int TypeId { get { return OraConstants.PlCDeclarationParametersClause; } }

            /// <summary>
            /// Created on first access from the list that is current at that moment, so reading it
            /// after setting ParametersList starts from the new list.
            /// </summary>
            public SequenceBuilder<OraPlCDeclarationExternalParameter, SqlComma> ParametersListBuilder
            {
                get { return parametersListBuilder ?? (parametersListBuilder = CreateSequenceBuilder(parametersList)); }
            }

            public Sequence<OraPlCDeclarationExternalParameter, SqlComma> ParametersList
            {
                get { return parametersList; }
                // Discarding the builder makes the newly assigned list the one used at build time;
                // otherwise earlier builder edits would still replace it in BuildImpl.
                set { this.parametersList = value; SetModified(); parametersListBuilder = null; }
            }

            protected override OraPlCDeclarationParametersClause BuildImpl()
            {
                if (Origin != null)
                {
                    // If a sequence builder exists and its Build returns non-null, that result is
                    // used; otherwise the stored list is used. With an origin, Copy keeps the
                    // origin's keyword and punctuators, and a null list here makes Copy fall back
                    // to the origin's list.
                    return Origin.Copy((((BaseBuilder<Sequence<OraPlCDeclarationExternalParameter, SqlComma>>)parametersListBuilder)?.Build()) ?? parametersList, CopyTrackerToken);
                }
	            try {
		            // Without an origin, only the list and Comments are passed to OraEmit.
		            return OraEmit.Instance.PlCDeclarationParametersClause((((BaseBuilder<Sequence<OraPlCDeclarationExternalParameter, SqlComma>>)parametersListBuilder)?.Build()) ?? parametersList, Comments);
	            } catch (ArgumentNullException e) {
		            // An ArgumentNullException raised while the node is created is converted by
		            // GetMissingMemberException and rethrown.
		            throw GetMissingMemberException(e);
	            }
            }
        }
    }
}
