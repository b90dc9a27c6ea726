/*
 * Defines an immutable syntax-tree node with two children, in this order: keyword Macro and name
 * Name. The internal constructors check that both are non-null before any field is set. The
 * protected constructors assign without checks; the serializer uses them, and so do the error-node
 * paths, which leave the children null. GetSlot, Replace and the Serializer visit the children in
 * the same order. Builder can change only Name. With an origin node it copies that node through
 * Copy; without one it asks TdEmit to build a node from the name and comments.
 */
using System;

namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdLogAccessMacro
    {
        /// <summary>
        /// Builds a new node through TdEmit that keeps Macro and takes name only when one is
        /// passed; null keeps the current Name. The new node and the optional token source then go
        /// to TrackCopy. Builder.BuildImpl uses this whenever it has an origin.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Miberia.T12Data.Sql.Ast.TdLogAccessMacro Copy(
            Miberia.AnsiSql.AST.SqlName name = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            var result = Miberia.T12Data.Sql.Ast.TdEmit.Instance.CreateLogAccessMacro(
                Macro,
                name ?? Name
            );
            this.TrackCopy(result, trackerTokenSource);

            return result;
        }

        /// <summary>
        /// Builds a replacement node from ctx.Apply of Macro and Name, in slot order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(
            Zenletia.Common.Tools.ReplacerContext ctx
        )
        {
            return Miberia.T12Data.Sql.Ast.TdEmit.Instance.CreateLogAccessMacro(
                ctx.Apply(Macro),
                ctx.Apply(Name)
            );
        }

        /// <summary>
        /// Uses new to hide TdLogAccessObject.NodeName with this node's own name.
        /// </summary>
        public new const string NodeName = "LogAccessMacro";

        /// <summary>
        /// Set only by constructors; on error and text nodes both fields stay null.
        /// </summary>
        public readonly Miberia.T12Data.Sql.Ast.TdKeyword Macro;
        public readonly Miberia.AnsiSql.AST.SqlName Name;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdLogAccessMacro(
            Miberia.T12Data.Sql.Ast.TdKeyword @macro,
            Miberia.AnsiSql.AST.SqlName @name
        )
            : this(
                MemberValidation(@macro, @name) ? @macro : null,
                @name,
                0
            )
        { }

        /// <summary>
        /// Reports only the first null member, so with both null the ParamName is "Macro". It
        /// compares with plain ==, so an == operator declared on TdKeyword or SqlName would decide
        /// the result.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            Miberia.T12Data.Sql.Ast.TdKeyword @macro,
            Miberia.AnsiSql.AST.SqlName @name
        )
        {
            var paramName = @macro == null ? "Macro" :
                                @name == null ? "Name" :
                                    null;

            if (paramName != null)
            {
                throw new System.ArgumentNullException(
                    paramName,
                    "TdLogAccessMacro must not contain null members."
                );
            }

            return true;
        }

        /// <summary>
        /// Assigns without checks; Serializer.CreateObject uses this, and base(0) reaches
        /// TdLogAccessObject's int constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLogAccessMacro(
            Miberia.T12Data.Sql.Ast.TdKeyword @macro,
            Miberia.AnsiSql.AST.SqlName @name,
            int _ignored
        ) : base(0)
        {
            Macro = @macro;
            Name = @name;
        }

        /// <summary>
        /// Validates as the location-free internal constructor does, then keeps the location on a
        /// non-error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdLogAccessMacro(
            Miberia.T12Data.Sql.Ast.TdKeyword @macro,
            Miberia.AnsiSql.AST.SqlName @name,
            ref Zenletia.Common.AST.LocationInfo locationInfo
        )
            : this(
                ref locationInfo,
                MemberValidation(@macro, @name) ? @macro : null,
                @name
            )
        { }

        /// <summary>
        /// Unvalidated form that carries a location and passes isError false to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLogAccessMacro(
            ref Zenletia.Common.AST.LocationInfo locationInfo,
            Miberia.T12Data.Sql.Ast.TdKeyword @macro,
            Miberia.AnsiSql.AST.SqlName @name
        ) : base(ref locationInfo, false)
        {
            Macro = @macro;
            Name = @name;
        }

        /// <summary>
        /// Lets a subclass set the error flag itself; it sets no children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLogAccessMacro(
            ref Zenletia.Common.AST.LocationInfo locationInfo,
            bool isError
        ) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Builds an error node from raw text atoms for NodeFactory; the children stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdLogAccessMacro(
            Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text
        ) : base(text) { }

        /// <summary>
        /// Builds an error node at a location: the base receives isError true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdLogAccessMacro(
            ref Zenletia.Common.AST.LocationInfo locationInfo
        ) : base(ref locationInfo, true) { }

        /// <summary>
        /// Wraps a single plain atom and sets no children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLogAccessMacro(
            Zenletia.Common.AST.PlainAtom node
        ) : base(node) { }

        /// <summary>
        /// Returns the same constant as Builder.TypeId.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Miberia.T12Data.Sql.Ast.TdConstants.LogAccessMacro; }
        }

        /// <summary>
        /// Index 0 gives Macro and 1 gives Name, matching SlotCount 2. Any other index throws
        /// ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(
            int index,
            ref Zenletia.Common.AST.Slot slot
        )
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Macro);

                case 1:
                    return slot.Fill(Name);

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Cached by the static Factory property. It makes error nodes from a location or text, and
        /// it wraps an existing node in a Builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<
                Miberia.T12Data.Sql.Ast.TdLogAccessMacro,
                Miberia.T12Data.Sql.Ast.TdLogAccessMacro.Builder
            >
        {
            protected override Miberia.T12Data.Sql.Ast.TdLogAccessMacro CreateErrorNode(
                ref Zenletia.Common.AST.LocationInfo location
            )
            {
                return new Miberia.T12Data.Sql.Ast.TdLogAccessMacro(
                    ref location
                );
            }

            protected override Miberia.T12Data.Sql.Ast.TdLogAccessMacro CreateErrorNode(
                Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text
            )
            {
                return new Miberia.T12Data.Sql.Ast.TdLogAccessMacro(
                    text
                );
            }

            public override Miberia.T12Data.Sql.Ast.TdLogAccessMacro.Builder CreateBuilder(
                Miberia.T12Data.Sql.Ast.TdLogAccessMacro node
            )
            {
                return new Miberia.T12Data.Sql.Ast.TdLogAccessMacro.Builder(
                    node
                );
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate and keyed by uniqueKey. It writes and
        /// reads Macro and then Name, and both sides must keep that order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(
            typeof(Zenletia.Common.Serialization.ISerializerDelegate)
        )]
        internal class Serializer :
            Zenletia.Common.AST.Compound.CompoundSerializer<Miberia.T12Data.Sql.Ast.TdLogAccessMacro>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(
                Miberia.T12Data.Sql.Ast.TdLogAccessMacro node,
                Zenletia.Common.Serialization.SerializerContext ctx
            )
            {
                ctx.Write(node.Macro);
                ctx.Write(node.Name);
            }

            /// <summary>
            /// Reads two values in write order and casts each one; a value of the wrong type throws
            /// InvalidCastException. The unvalidated constructor accepts null children.
            /// </summary>
            protected override Miberia.T12Data.Sql.Ast.TdLogAccessMacro CreateObject(
                Zenletia.Common.Serialization.SerializerContext ctx
            )
            {
                return new Miberia.T12Data.Sql.Ast.TdLogAccessMacro(
                    (Miberia.T12Data.Sql.Ast.TdKeyword)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlName)ctx.Read(),
                    0
                );
            }
        }

        /// <summary>
        /// Returned by Serializer.Key; it differs from the TdLogAccessFunctionMapping key.
        /// </summary>
        private const long uniqueKey = 639276723623758459L;

        /// <summary>
        /// Mutable builder that holds only Name. Macro comes from the origin node, and the builder
        /// cannot set it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<
                Miberia.T12Data.Sql.Ast.TdLogAccessMacro
            >
        {
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> name;

            /// <summary>
            /// With an origin, the name member starts as origin.Name; otherwise it stays unset
            /// until filled.
            /// </summary>
            public Builder(
                Miberia.T12Data.Sql.Ast.TdLogAccessMacro origin = null
            ) : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                }
            }

            public override int TypeId
            {
                get
                {
                    return Miberia.T12Data.Sql.Ast.TdConstants.LogAccessMacro;
                }
            }

            public Miberia.AnsiSql.AST.SqlName Name
            {
                get { return name.Value; }
                // A null assignment throws before SetValue runs, so the member keeps its old
                // value.
                set
                {
                    name.SetValue(
                        value ?? throw new ArgumentNullException("value", "Name value can't be null."),
                        this
                    );
                }
            }

            /// <summary>
            /// Passes the name member by ref to the base GetBuilder, so the child builder is tied
            /// to this builder's member.
            /// </summary>
            public TBuilder
            GetNameBuilder<TNode, TBuilder>(
                Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory
            ) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref name);
            }

            /// <summary>
            /// Stores a child builder in the name member instead of a node value.
            /// </summary>
            public void SetNameBuilder<TNode>(
                Zenletia.Common.AST.IAstBuilder<TNode> builder
            ) where TNode : Miberia.AnsiSql.AST.SqlName
            {
                name.SetBuilder(builder, this);
            }

            /// <summary>
            /// The lambda returns the name field by ref, so the proxy works on the member in place.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNameSlot()
            {
                return CreateMemberProxy(
                    this,
                    (builder =>
                        ref builder.name)
                );
            }

            /// <summary>
            /// With an origin, returns Origin.Copy using the builder's name and CopyTrackerToken,
            /// which keeps the origin's Macro.
            /// </summary>
            protected override Miberia.T12Data.Sql.Ast.TdLogAccessMacro BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        name: name.GetValue(),
                        trackerTokenSource: CopyTrackerToken
                    );
                }
                else
                {
                    // Without an origin, only the name and Comments go to TdEmit. An
                    // ArgumentNullException from that call, such as an unset name, is turned into
                    // the exception from GetMissingMemberException.
                    try
                    {
                        return Miberia.T12Data.Sql.Ast.TdEmit.Instance.LogAccessMacro(
                            name.GetValue(),
                            Comments
                        );
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
