/*
 * Models a parenthesized list of LOB parameter items as a syntax-tree node with three readonly
 * members: the left parenthesis, a sequence of OraModifyLOBParameterItem and the right
 * parenthesis. The internal constructors check all three members for null through MemberValidation
 * and then chain to protected constructors that only assign fields. GetSlot exposes the members as
 * slots 0 to 2, and the Serializer writes and reads them in that order. The nested Builder edits
 * only the parameter sequence. It produces a new node by calling Copy on an origin node or by
 * calling OraEmit when there is none.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    public class OraModifyLOBParameters : OraCompound
    {
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// The sequence itself must be non-null, but MemberValidation does not check its count or
        /// its items.
        /// </summary>
        public readonly Sequence<OraModifyLOBParameterItem> Parameters;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "ModifyLOBParameters";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraModifyLOBParameters(SqlPunctuator lpar, Sequence<OraModifyLOBParameterItem> parameters, SqlPunctuator rpar)
          : this(MemberValidation(lpar, parameters, rpar) ? lpar : null, parameters, rpar, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, Sequence<OraModifyLOBParameterItem> parameters, SqlPunctuator rpar)
        {
            // Only the first null member in declaration order is reported. For example, if both
            // parameters and rpar are null, the name given is "Parameters".
            var __ERROR =
                lpar == null ? "Lpar" :
                parameters == null ? "Parameters" :
                rpar == null ? "Rpar" :
                null;
            if (__ERROR != null)
                throw new ArgumentNullException(__ERROR, $"{nameof(OraModifyLOBParameters)} must not contain null members.");
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraModifyLOBParameters(SqlPunctuator lpar, Sequence<OraModifyLOBParameterItem> parameters, SqlPunctuator rpar, int __filler)
          : base(0)
        {
            this.Lpar = lpar;
            this.Parameters = parameters;
            this.Rpar = rpar;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraModifyLOBParameters(SqlPunctuator lpar, Sequence<OraModifyLOBParameterItem> parameters, SqlPunctuator rpar, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(lpar, parameters, rpar) ? lpar : null, parameters, rpar)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraModifyLOBParameters(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<OraModifyLOBParameterItem> parameters, SqlPunctuator rpar)
          : base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.Parameters = parameters;
            this.Rpar = rpar;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraModifyLOBParameters(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraModifyLOBParameters(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraModifyLOBParameters(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraModifyLOBParameters(PlainAtom node) : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.ModifyLOBParameters; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots follow member order, and the sequence fills its slot itself. An index of 3 or
            // more throws, which matches SlotCount.
            switch (index)
            {
                case 0: return slot.Fill(this.Lpar);
                case 1: return this.Parameters.Fill(ref slot);
                case 2: return slot.Fill(this.Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }


        /// <summary>
        /// The factory is created on first access through Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraModifyLOBParameters, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraModifyLOBParameters, Builder>
        {
            protected override OraModifyLOBParameters CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new OraModifyLOBParameters(ref location);
            }

            protected override OraModifyLOBParameters CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OraModifyLOBParameters(text);
            }

            public override Builder CreateBuilder(OraModifyLOBParameters node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Serializer reports this value as its Key to identify this node type's serialized
        /// form.
        /// </summary>
        private const long uniqueKey = 639276723778260144;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal new class Serializer : Compound.CompoundSerializer<OraModifyLOBParameters>
        {
            public override Int64 Key { get { return OraModifyLOBParameters.uniqueKey; } }

            protected override void WriteChildren(OraModifyLOBParameters node, SerializerContext ctx)
            {
                // This write order must match the read order in CreateObject.
                ctx.Write(node.Lpar);
                node.Parameters.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override OraModifyLOBParameters CreateObject(SerializerContext ctx)
            {
                // The members are read back in the order they were written, and the node is built
                // through the unvalidated __filler constructor.
                return new OraModifyLOBParameters((SqlPunctuator)ctx.Read(), Sequence<OraModifyLOBParameterItem>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<OraModifyLOBParameters>
        {
            /// <summary>
            /// The builder holds only the parameter sequence. The parentheses are taken from the
            /// origin by Copy and cannot be changed here.
            /// </summary>
            private Zenletia.Common.AST.Sequence<OraModifyLOBParameterItem> parameters;
            private Zenletia.Common.AST.SequenceBuilder<OraModifyLOBParameterItem> parametersBuilder;

            public Builder(OraModifyLOBParameters origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    this.parameters = origin.Parameters;
                }
            }

            public override Int32 TypeId
            {
                get { return OraConstants.ModifyLOBParameters; }
            }

            public Zenletia.Common.AST.SequenceBuilder<OraModifyLOBParameterItem> ParametersBuilder
            {
                // The sequence builder is created lazily from the current sequence. Once it
                // exists, BuildImpl uses its Build result in place of the field.
                get { return this.parametersBuilder ?? (this.parametersBuilder = this.CreateSequenceBuilder(this.parameters)); }
            }

            public Zenletia.Common.AST.Sequence<OraModifyLOBParameterItem> Parameters
            {
                get { return this.parameters; }
                set
                {
                    this.parameters = value;
                    this.SetModified();
                    // The setter clears the sequence builder so that a stale builder cannot
                    // override the newly assigned sequence at build time.
                    this.parametersBuilder = null;
                }
            }

            protected override OraModifyLOBParameters BuildImpl()
            {
                if (Origin != null)
                {
                    // Because Copy treats a null sequence as "keep the original", a null here
                    // leaves the origin's parameters in place.
                    return base.Origin.Copy((this.parametersBuilder?.Build() ?? this.parameters), base.CopyTrackerToken);
                }

                try
                {
                    var emit = OraEmit.Instance;
                    // Neither parenthesis is passed to OraEmit on this path. A null member
                    // reported as ArgumentNullException is turned into the builder's
                    // missing-member exception.
                    return emit.ModifyLOBParameters((this.parametersBuilder?.Build() ?? this.parameters), base.Comments);
                }
                catch (System.ArgumentNullException __anex)
                {
                    throw base.GetMissingMemberException(__anex);
                }
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // The context is applied to each member, and the node is rebuilt from the results.
            return OraEmit.Instance.CreateModifyLOBParameters(ctx.Apply(this.Lpar), ctx.Apply(this.Parameters), ctx.Apply(this.Rpar));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraModifyLOBParameters Copy(Sequence<OraModifyLOBParameterItem> parameters = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The parentheses are always reused from this node. The parameters are replaced only
            // when a non-null sequence is passed, and the new node is then recorded as a copy of
            // this one.
            var __node = OraEmit.Instance.CreateModifyLOBParameters(this.Lpar, parameters ?? this.Parameters, this.Rpar);
            this.TrackCopy(__node, trackerTokenSource);
            return __node;
        }
    }
}
