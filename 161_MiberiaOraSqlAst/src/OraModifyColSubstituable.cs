/*
 * Models one modify-column clause as an immutable syntax-tree node with nine children: required
 * keywords and a column name, plus optional Not and Force keywords. The internal constructors run
 * MemberValidation and then chain to protected constructors that store the members. Other
 * constructors build error nodes from a location or from raw text. GetSlot and SlotCount expose
 * the children in one fixed order, and the Serializer writes and reads them in that same order.
 * Copy, Replace and the nested Builder never mutate a node; they make new ones through OraEmit,
 * and a Builder started from an existing node rebuilds by calling that node's Copy.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using System;
    using System.ComponentModel.Composition;
    using Miberia.Ora.Sql;

    /// <summary>
    /// Modify comes from OraModifyColumnClauses; this type adds the other eight children.
    /// </summary>
    public class OraModifyColSubstituable : OraModifyColumnClauses
    {
        public readonly Miberia.AnsiSql.AST.SqlKeyword Column;
        public readonly Miberia.AnsiSql.AST.SqlName ColumName;
        /// <summary>
        /// Optional, and MemberValidation does not check it, so a node may lack it. Copy and the
        /// Builder treat it as an on/off flag rather than as a chosen keyword value.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> Not;
        public readonly OraKeyword Substitutable;
        public readonly Miberia.AnsiSql.AST.SqlKeyword At;
        public readonly Miberia.AnsiSql.AST.SqlKeyword All;
        public readonly OraKeyword Levels;
        public readonly Zenletia.Common.AST.Option<OraKeyword> Force;
        public const string NodeName = "ModifyColSubstituable";
        /// <summary>
        /// Cached NodeFactory, created the first time Factory is read.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key, tying serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723778254425L;

        /// <summary>
        /// Validating entry point. MemberValidation either throws or returns true, so the
        /// conditional only makes it run inside the constructor initializer, and modify always
        /// passes through unchanged. The trailing 0 selects the storing overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraModifyColSubstituable(Miberia.AnsiSql.AST.SqlKeyword modify, Miberia.AnsiSql.AST.SqlKeyword column, Miberia.AnsiSql.AST.SqlName columName, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> not, OraKeyword substitutable, Miberia.AnsiSql.AST.SqlKeyword at, Miberia.AnsiSql.AST.SqlKeyword all, OraKeyword levels, Zenletia.Common.AST.Option<OraKeyword> force)
            : this(MemberValidation(modify, column, columName, substitutable, at, all, levels) ? modify : null, column, columName, not, substitutable, at, all, levels, force, 0)
        {
        }

        /// <summary>
        /// Checks the required members in declaration order and reports only the first null one.
        /// For example, with both column and at null, the exception names Column. Not and Force are
        /// Options and are not checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword modify, Miberia.AnsiSql.AST.SqlKeyword column, Miberia.AnsiSql.AST.SqlName columName, OraKeyword substitutable, Miberia.AnsiSql.AST.SqlKeyword at, Miberia.AnsiSql.AST.SqlKeyword all, OraKeyword levels)
        {
            string missing = (modify == null) ? "Modify" : (column == null) ? "Column" : (columName == null) ? "ColumName" : (substitutable == null) ? "Substitutable" : (at == null) ? "At" : (all == null) ? "All" : (levels == null) ? "Levels" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "OraModifyColSubstituable must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores members without any checks. Serializer.CreateObject calls this constructor
        /// directly, so deserialized nodes skip MemberValidation. The __filler parameter only keeps
        /// this overload apart from the validating internal one, which has the same leading
        /// parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraModifyColSubstituable(Miberia.AnsiSql.AST.SqlKeyword modify, Miberia.AnsiSql.AST.SqlKeyword column, Miberia.AnsiSql.AST.SqlName columName, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> not, OraKeyword substitutable, Miberia.AnsiSql.AST.SqlKeyword at, Miberia.AnsiSql.AST.SqlKeyword all, OraKeyword levels, Zenletia.Common.AST.Option<OraKeyword> force, int __filler)
            : base(modify, 0)
        {
            Column = column;
            ColumName = columName;
            Not = not;
            Substitutable = substitutable;
            At = at;
            All = all;
            Levels = levels;
            Force = force;
        }

        /// <summary>
        /// Runs the same validation as the first constructor, then goes through the overload that
        /// also records the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraModifyColSubstituable(Miberia.AnsiSql.AST.SqlKeyword modify, Miberia.AnsiSql.AST.SqlKeyword column, Miberia.AnsiSql.AST.SqlName columName, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> not, OraKeyword substitutable, Miberia.AnsiSql.AST.SqlKeyword at, Miberia.AnsiSql.AST.SqlKeyword all, OraKeyword levels, Zenletia.Common.AST.Option<OraKeyword> force, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(modify, column, columName, substitutable, at, all, levels) ? modify : null, column, columName, not, substitutable, at, all, levels, force)
        {
        }

        /// <summary>
        /// The base receives modify with the location, and it then marks the node as a regular one,
        /// not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraModifyColSubstituable(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword modify, Miberia.AnsiSql.AST.SqlKeyword column, Miberia.AnsiSql.AST.SqlName columName, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> not, OraKeyword substitutable, Miberia.AnsiSql.AST.SqlKeyword at, Miberia.AnsiSql.AST.SqlKeyword all, OraKeyword levels, Zenletia.Common.AST.Option<OraKeyword> force)
            : base(ref locationInfo, modify)
        {
            Column = column;
            ColumName = columName;
            Not = not;
            Substitutable = substitutable;
            At = at;
            All = all;
            Levels = levels;
            Force = force;
        }

        /// <summary>
        /// Error-node constructors like this one assign none of this type's members, so required
        /// fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraModifyColSubstituable(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; NodeFactory uses this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraModifyColSubstituable(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location; passing true to the base marks it as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraModifyColSubstituable(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraModifyColSubstituable(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.ModifyColSubstituable; }
        }

        /// <summary>
        /// Maps a child index to a member in the same order that Serializer.WriteChildren uses. The
        /// two Options fill the slot through their own Fill, so an absent Not or Force is handled
        /// by Option rather than here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Modify);
                case 1:
                    return slot.Fill(Column);
                case 2:
                    return slot.Fill(ColumName);
                case 3:
                    return Not.Fill(ref slot);
                case 4:
                    return slot.Fill(Substitutable);
                case 5:
                    return slot.Fill(At);
                case 6:
                    return slot.Fill(All);
                case 7:
                    return slot.Fill(Levels);
                case 8:
                    return Force.Fill(ref slot);
                default:
                    // Any index outside 0 to 8, the range set by SlotCount, throws.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 9; }
        }

        /// <summary>
        /// Lazily creates and caches the shared NodeFactory, which makes error nodes and builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraModifyColSubstituable, OraModifyColSubstituable.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Passing null for every override keeps all members, so a caller holding the base type
        /// gets a full copy of this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override OraModifyColumnClauses CopyModifyColumnClauses(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(null, null, null, trackerTokenSource);
        }

        /// <summary>
        /// A null argument keeps this node's value. For not and force, true installs the keyword,
        /// false clears it to Option.Empty, and null keeps the current Option. For example,
        /// Copy(not: false) on a node that has Not returns one without it. Modify, Column,
        /// Substitutable, At, All and Levels are always reused from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraModifyColSubstituable Copy(Miberia.AnsiSql.AST.SqlName columName = null, bool? not = null, bool? force = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraModifyColSubstituable copy = OraEmit.Instance.CreateModifyColSubstituable(Modify, Column, columName ?? ColumName,
                not.HasValue
                    ? (not.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Not : (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)Zenletia.Common.AST.Option.Empty)
                    : Not,
                Substitutable, At, All, Levels,
                force.HasValue
                    ? (force.Value ? (Zenletia.Common.AST.Option<OraKeyword>)(OraKeyword)Keyword.Force : (Zenletia.Common.AST.Option<OraKeyword>)Zenletia.Common.AST.Option.Empty)
                    : Force);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs every child, including both Options, through the replacer context and builds a new
        /// node from the results, so any child can be swapped in one pass.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateModifyColSubstituable(ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Modify), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Column), ctx.Apply<Miberia.AnsiSql.AST.SqlName>(ColumName), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Not), ctx.Apply<OraKeyword>(Substitutable), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(At), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(All), ctx.Apply<OraKeyword>(Levels), ctx.Apply<OraKeyword>(Force));
        }

        /// <summary>
        /// Backs the Factory property. Both CreateErrorNode overloads use the error constructors,
        /// which leave the members unset.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1521")]
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraModifyColSubstituable, OraModifyColSubstituable.Builder>
        {
            protected override OraModifyColSubstituable CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new OraModifyColSubstituable(ref location);
            }

            protected override OraModifyColSubstituable CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OraModifyColSubstituable(text);
            }

            public override OraModifyColSubstituable.Builder CreateBuilder(OraModifyColSubstituable node)
            {
                return new OraModifyColSubstituable.Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a composition container can discover
        /// it.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1521")]
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraModifyColSubstituable>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Options write themselves through Serialize. CreateObject must read in exactly this
            /// order, or each of its casts would receive the wrong child.
            /// </summary>
            protected override void WriteChildren(OraModifyColSubstituable node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Modify);
                ctx.Write(node.Column);
                ctx.Write(node.ColumName);
                node.Not.Serialize(ctx);
                ctx.Write(node.Substitutable);
                ctx.Write(node.At);
                ctx.Write(node.All);
                ctx.Write(node.Levels);
                node.Force.Serialize(ctx);
            }

            /// <summary>
            /// Reads back in the WriteChildren order and uses the unchecked storing constructor, so
            /// no null check runs on deserialized members.
            /// </summary>
            protected override OraModifyColSubstituable CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new OraModifyColSubstituable(
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlName)ctx.Read(),
                    Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),
                    (OraKeyword)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    (OraKeyword)ctx.Read(),
                    Zenletia.Common.AST.Option<OraKeyword>.Read(ctx),
                    0);
            }
        }

        /// <summary>
        /// Mutable builder. With an origin node it tracks only the settable parts (column name,
        /// Not, Force) and rebuilds through Origin.Copy; without an origin it asks OraEmit for a
        /// new node.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1521")]
        [SuppressMessage("Microsoft.Performance", "CA1812")]
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraModifyColSubstituable>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> columName;
            /// <summary>
            /// Tri-state flags. Null means keep the origin's Option when building from an origin;
            /// true or false sets or clears the keyword in Origin.Copy.
            /// </summary>
            private bool? not;
            private bool? force;

            /// <summary>
            /// Not and Force become true only when the origin has them; otherwise they stay null.
            /// Copy treats null as keep, which still gives an empty Option, so either way the
            /// origin's state carries over.
            /// </summary>
            public Builder(OraModifyColSubstituable origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    columName.Value = origin.ColumName;
                    if (origin.Not.HasValue)
                    {
                        not = origin.Not.HasValue;
                    }
                    if (origin.Force.HasValue)
                    {
                        force = origin.Force.HasValue;
                    }
                }
            }

            public override int TypeId
            {
                get { return OraConstants.ModifyColSubstituable; }
            }

            public Miberia.AnsiSql.AST.SqlName ColumName
            {
                get { return columName.Value; }
                // Rejects null, so the required column name cannot be cleared through this setter.
                set { columName.SetValue(value ?? throw new ArgumentNullException("value", "ColumName value can't be null."), this); }
            }

            public TBuilder GetColumNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref columName);
            }

            /// <summary>
            /// Lets another builder supply the column name instead of a finished node.
            /// </summary>
            public void SetColumNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
            {
                columName.SetBuilder((Zenletia.Common.AST.IAstBuilder<Miberia.AnsiSql.AST.SqlName>)builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetColumNameSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's columName
                // field in place.
                return CreateMemberProxy<OraModifyColSubstituable.Builder, Miberia.AnsiSql.AST.SqlName>(this, builder => ref builder.columName);
            }

            public bool? Not
            {
                get { return not; }
                set
                {
                    not = value;
                    // Marks the builder as changed; the Force setter below does the same.
                    base.SetModified();
                }
            }

            public bool? Force
            {
                get { return force; }
                set
                {
                    force = value;
                    base.SetModified();
                }
            }

            /// <summary>
            /// With an origin, Copy keeps every member the builder does not override. Without one,
            /// OraEmit builds the node from the builder's values and Comments, and any
            /// ArgumentNullException is turned into the builder's missing-member exception.
            /// </summary>
            protected override OraModifyColSubstituable BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(columName.GetValue(), not, force, CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.ModifyColSubstituable(columName.GetValue(), not, force, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
