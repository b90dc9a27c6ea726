/*
 * Holds an immutable syntax node made of a keyword, a name and an optional colon punctuator. The
 * internal constructors check that the two required members are not null; the protected ones
 * assign them without checks. Children are exposed as three indexed slots in the order keyword,
 * name, colon, and the serializer writes and reads them in that same order. Changes go through
 * Copy or the nested Builder, which keep the original keyword and create the new node through
 * OraEmit. Error nodes come from the lazily created NodeFactory.
 */
#pragma warning disable
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Ora.Sql.Ast
{

    public class OraConstantDefinition : OraLoaderTransformOption
    {
        public readonly OraKeyword Constant;
        public readonly SqlName ConstantName;
        /// <summary>
        /// An absent colon is an empty Option, not null, so code reading this field checks HasValue
        /// instead of comparing with null.
        /// </summary>
        public readonly Option<global::Miberia.AnsiSql.AST.SqlPunctuator> Colon;
        public const string NodeName = "ConstantDefinition";
        /// <summary>
        /// Returned as the serializer Key, which links a stream entry to this node type.
        /// </summary>
        private const long uniqueKey = 639276723778516055L;
        static NodeFactory factory;

        /// <summary>
        /// MemberValidation runs inside the chained call, before any field is set. It either throws
        /// or returns true, so the conditional always passes the given keyword on.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraConstantDefinition(OraKeyword constant, SqlName constantName, Option<global::Miberia.AnsiSql.AST.SqlPunctuator> colon)
            : this(MemberValidation(constant, constantName) ? constant : null, constantName, colon, 0)
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(OraKeyword constant, SqlName constantName)
        {
            // The keyword is checked first, so when both members are null the exception names
            // "Constant".
            var memberName = constant == null ? "Constant" : constantName == null ? "ConstantName" : null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, "OraConstantDefinition must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only sets this overload apart from the validating one. It assigns members
        /// without checks, so the serializer and derived types can use it directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraConstantDefinition(OraKeyword constant, SqlName constantName, Option<global::Miberia.AnsiSql.AST.SqlPunctuator> colon, int __filler)
            : base(0)

        {
            Constant = constant;
            ConstantName = constantName;
            Colon = colon;
        }

        /// <summary>
        /// Same null check as the other internal constructor, but it also passes source location
        /// info to the base as a non-error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraConstantDefinition(OraKeyword constant, SqlName constantName, Option<global::Miberia.AnsiSql.AST.SqlPunctuator> colon, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(constant, constantName) ? constant : null, constantName, colon)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraConstantDefinition(ref LocationInfo locationInfo, OraKeyword constant, SqlName constantName, Option<global::Miberia.AnsiSql.AST.SqlPunctuator> colon)
            : base(ref locationInfo, false)

        {
            Constant = constant;
            ConstantName = constantName;
            Colon = colon;
        }

        /// <summary>
        /// This and the following constructors build error or text-only nodes, whose member fields
        /// stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraConstantDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraConstantDefinition(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraConstantDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraConstantDefinition(PlainAtom node) : base(node) {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.ConstantDefinition; } }

        /// <summary>
        /// Index 0 is the keyword, 1 the name and 2 the colon, matching SlotCount of 3. Any other
        /// index throws, so callers loop from 0 up to SlotCount - 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0 /* Constant */: return slot.Fill(Constant);
                case 1 /* ConstantName */: return slot.Fill(ConstantName);
                case 2 /* Colon */: return Colon.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Created on first access and then kept in the static field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraConstantDefinition, Builder > Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// The keyword is always kept. A null constantName keeps the current name. For colon, null
        /// keeps the current value, true sets the colon punctuator, and false makes it empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraConstantDefinition Copy(SqlName constantName = null, bool? colon = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
          var ret = OraEmit.Instance.CreateConstantDefinition(Constant, (constantName ?? ConstantName), (colon.HasValue ? (colon.Value ? (Option<SqlPunctuator>)(SqlPunctuator)global::Miberia.AnsiSql.AST.Punctuator.Colon : (Option<SqlPunctuator>)Option.Empty) : Colon));
          // Records the link between the new node and this one, using the given token source if
          // one is passed.
          TrackCopy(ret, trackerTokenSource);
          return ret;
     }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Runs the replacer context over each child and builds a new node from the results.
            return OraEmit.Instance.CreateConstantDefinition(ctx.Apply(Constant), ctx.Apply(ConstantName), ctx.Apply(Colon));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraConstantDefinition, Builder >
        {
            protected override OraConstantDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new OraConstantDefinition(ref location);
            }

            protected override OraConstantDefinition CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OraConstantDefinition(text);
            }

            public override Builder  CreateBuilder(OraConstantDefinition node)
            {
                return new Builder (node);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        #region DO NOT MODIFY! THIS CODE IS GENERATED AUTOMATICALLY.
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraConstantDefinition>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraConstantDefinition node, SerializerContext ctx)
            {
                
                // The write order must match the read order in CreateObject: keyword, name, then
                // colon.
                ctx.Write(node.Constant);
                ctx.Write(node.ConstantName);
                node.Colon.Serialize(ctx);
            }

            protected override OraConstantDefinition CreateObject(SerializerContext ctx)
            {
                // Uses the unchecked constructor, so null members read from the stream are not
                // rejected here.
                return new OraConstantDefinition((OraKeyword )ctx.Read(), (SqlName )ctx.Read(), global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx), 0);
            }
        }
        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraConstantDefinition>
        {
            /// <summary>
            /// Holds either a finished name or a nested builder for it. It is read through GetValue
            /// when building.
            /// </summary>
            BaseBuilder.Member<SqlName> constantName;
            bool? colon;

            public Builder(OraConstantDefinition origin = null) : base(origin)
            {
                if (origin != null)
                {
                    constantName.Value = origin.ConstantName;
                    // Sets true when the origin has a colon and null otherwise, never false. Built
                    // from an origin without a colon, Copy then leaves Colon as it is.
                    colon = (origin.Colon.HasValue ? origin.Colon.HasValue : (bool?) null);
                }
            }

            public override int TypeId { get { return OraConstants.ConstantDefinition; } }

            /// <summary>
            /// Rejects null at once, so a missing name can only come from a builder that never set
            /// it.
            /// </summary>
            public  SqlName ConstantName { get { return constantName.Value; } set { constantName.SetValue(value ?? throw new ArgumentNullException("value", "ConstantName value can't be null."), this); } }

            public TBuilder GetConstantNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return (this as BaseBuilder.IBaseBuilder).GetBuilder(factory, ref constantName); }
            public     void SetConstantNameBuilder<TNode>(IAstBuilder<TNode> builder)                        where TNode : SqlName { constantName.SetBuilder(builder, this); }
            public MemberProxy <SqlName> GetConstantNameSlot() { return CreateMemberProxy(this, (MemberAccessor<SqlName, Builder >)((builder)=>ref builder.constantName)); }

            /// <summary>
            /// SetModified is called even when the value does not change.
            /// </summary>
            public     bool? Colon { get { return colon; } set { colon = value; SetModified(); } }
            protected override OraConstantDefinition BuildImpl()
            {
                 // With an origin, the node is built by Copy, which keeps the origin's keyword and
                 // location tracking. Comments are not passed on in this case.
                 if (Origin != null)
                    return Origin.Copy(constantName.GetValue(), colon, CopyTrackerToken);
                try
                {
                    // Without an origin, the node is built from the name, the colon flag and the
                    // comments. A missing name shows up as ArgumentNullException and is rethrown
                    // as a missing-member error.
                    return global::Miberia.Ora.Sql.Ast.OraEmit.Instance.ConstantDefinition(constantName.GetValue(), (bool?) colon, Comments);
                }
                catch (ArgumentNullException ex)
                {  throw GetMissingMemberException(ex); }
            }

        }
    }
}
#pragma warning restore
