/*
 * Defines an immutable syntax-tree node with three children, in this order: keyword Function,
 * keyword Mapping and name Name. The internal constructors check that all three are non-null
 * before any field is set. The protected constructors assign without checks; the serializer uses
 * them, and so do the error-node paths, which leave the children null. Generic traversal (GetSlot
 * and SlotCount), Replace and the Serializer all visit the children in the same order. Builder can
 * change only Name. With an origin node it copies that node through Copy; without one it asks
 * TdEmit to build a node from the name and comments.
 */
using System;

namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdLogAccessFunctionMapping
    {
        /// <summary>
        /// Builds a new node through TdEmit that keeps Function and Mapping and takes name only
        /// when one is passed; null keeps the current Name. The new node and the optional token
        /// source then go to TrackCopy. Builder.BuildImpl relies on this to produce its result
        /// whenever it has an origin.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Miberia.T12Data.Sql.Ast.TdLogAccessFunctionMapping Copy(
            Miberia.AnsiSql.AST.SqlName name = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            var result = Miberia.T12Data.Sql.Ast.TdEmit.Instance.CreateLogAccessFunctionMapping(
                Function,
                Mapping,
                name ?? Name
            );
            this.TrackCopy(result, trackerTokenSource);

            return result;
        }

        /// <summary>
        /// Builds a replacement node from ctx.Apply of each child, in slot order. Whatever Apply
        /// returns for each child goes to TdEmit unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(
            Zenletia.Common.Tools.ReplacerContext ctx
        )
        {
            return Miberia.T12Data.Sql.Ast.TdEmit.Instance.CreateLogAccessFunctionMapping(
                ctx.Apply(Function),
                ctx.Apply(Mapping),
                ctx.Apply(Name)
            );
        }

        /// <summary>
        /// Uses new to hide TdLogAccessObject.NodeName ("LogAccessObject") with this node's own
        /// name.
        /// </summary>
        public new const string NodeName = "LogAccessFunctionMapping";

        /// <summary>
        /// Set only by constructors. The error and text constructors never assign these fields, so
        /// on such nodes all three are null.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Function;
        public readonly Miberia.T12Data.Sql.Ast.TdKeyword Mapping;
        public readonly Miberia.AnsiSql.AST.SqlName Name;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdLogAccessFunctionMapping(
            Miberia.AnsiSql.AST.SqlKeyword @function,
            Miberia.T12Data.Sql.Ast.TdKeyword @mapping,
            Miberia.AnsiSql.AST.SqlName @name
        )
            : this(
                MemberValidation(@function, @mapping, @name) ? @function : null,
                @mapping,
                @name,
                0
            )
        { }

        /// <summary>
        /// Checks the members in field order and reports only the first null one. For example, if
        /// Mapping and Name are both null, the exception's ParamName is "Mapping". The (object)
        /// casts force a reference comparison, so an == operator on the member types cannot affect
        /// the result.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            Miberia.AnsiSql.AST.SqlKeyword @function,
            Miberia.T12Data.Sql.Ast.TdKeyword @mapping,
            Miberia.AnsiSql.AST.SqlName @name
        )
        {
            var paramName = (object)@function == null ? "Function" :
                                (object)@mapping == null ? "Mapping" :
                                    (object)@name == null ? "Name" :
                                        null;

            if (paramName != null)
            {
                throw new System.ArgumentNullException(
                    paramName,
                    "TdLogAccessFunctionMapping must not contain null members."
                );
            }

            return true;
        }

        /// <summary>
        /// Assigns the children without checking them; Serializer.CreateObject comes in here, so
        /// deserialized children are not null-checked. The int argument only tells this overload
        /// apart, and base(0) reaches TdLogAccessObject's int constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLogAccessFunctionMapping(
            Miberia.AnsiSql.AST.SqlKeyword @function,
            Miberia.T12Data.Sql.Ast.TdKeyword @mapping,
            Miberia.AnsiSql.AST.SqlName @name,
            int _ignored
        ) : base(0)
        {
            Function = @function;
            Mapping = @mapping;
            Name = @name;
        }

        /// <summary>
        /// Same validation as the location-free internal constructor, but it also keeps the source
        /// location, which is passed to the base as a non-error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdLogAccessFunctionMapping(
            Miberia.AnsiSql.AST.SqlKeyword @function,
            Miberia.T12Data.Sql.Ast.TdKeyword @mapping,
            Miberia.AnsiSql.AST.SqlName @name,
            ref Zenletia.Common.AST.LocationInfo locationInfo
        )
            : this(
                ref locationInfo,
                MemberValidation(@function, @mapping, @name) ? @function : null,
                @mapping,
                @name
            )
        { }

        /// <summary>
        /// Unvalidated form that carries a location and passes isError false to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLogAccessFunctionMapping(
            ref Zenletia.Common.AST.LocationInfo locationInfo,
            Miberia.AnsiSql.AST.SqlKeyword @function,
            Miberia.T12Data.Sql.Ast.TdKeyword @mapping,
            Miberia.AnsiSql.AST.SqlName @name
        ) : base(ref locationInfo, false)
        {
            Function = @function;
            Mapping = @mapping;
            Name = @name;
        }

        /// <summary>
        /// Lets a subclass set the error flag itself; it sets no children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLogAccessFunctionMapping(
            ref Zenletia.Common.AST.LocationInfo locationInfo,
            bool isError
        ) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Builds an error node from raw text atoms; NodeFactory uses this, and the children stay
        /// null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdLogAccessFunctionMapping(
            Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text
        ) : base(text) { }

        /// <summary>
        /// Builds an error node at a location: the base receives isError true, and no children are
        /// set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdLogAccessFunctionMapping(
            ref Zenletia.Common.AST.LocationInfo locationInfo
        ) : base(ref locationInfo, true) { }

        /// <summary>
        /// Wraps a single plain atom and sets no children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLogAccessFunctionMapping(
            Zenletia.Common.AST.PlainAtom node
        ) : base(node) { }

        /// <summary>
        /// Returns the same TdConstants value as Builder.TypeId, so the node and its builder report
        /// the same type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Miberia.T12Data.Sql.Ast.TdConstants.LogAccessFunctionMapping; }
        }

        /// <summary>
        /// Maps index 0 to Function, 1 to Mapping and 2 to Name, matching SlotCount 3. Any other
        /// index, negative ones included, throws ArgumentException. The returned int is whatever
        /// slot.Fill returns.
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
                    return slot.Fill(Function);

                case 1:
                    return slot.Fill(Mapping);

                case 2:
                    return slot.Fill(Name);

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
        /// This is the instance cached by the static Factory property. It makes error nodes from a
        /// location or from text, and it wraps an existing node in a Builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<
                Miberia.T12Data.Sql.Ast.TdLogAccessFunctionMapping,
                Miberia.T12Data.Sql.Ast.TdLogAccessFunctionMapping.Builder
            >
        {
            protected override Miberia.T12Data.Sql.Ast.TdLogAccessFunctionMapping CreateErrorNode(
                ref Zenletia.Common.AST.LocationInfo location
            )
            {
                return new Miberia.T12Data.Sql.Ast.TdLogAccessFunctionMapping(
                    ref location
                );
            }

            protected override Miberia.T12Data.Sql.Ast.TdLogAccessFunctionMapping CreateErrorNode(
                Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text
            )
            {
                return new Miberia.T12Data.Sql.Ast.TdLogAccessFunctionMapping(
                    text
                );
            }

            public override Miberia.T12Data.Sql.Ast.TdLogAccessFunctionMapping.Builder CreateBuilder(
                Miberia.T12Data.Sql.Ast.TdLogAccessFunctionMapping node
            )
            {
                return new Miberia.T12Data.Sql.Ast.TdLogAccessFunctionMapping.Builder(
                    node
                );
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate and identified by uniqueKey.
        /// WriteChildren and CreateObject must use the same order, Function, Mapping, Name;
        /// changing either one alone breaks round-tripping.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(
            typeof(Zenletia.Common.Serialization.ISerializerDelegate)
        )]
        internal class Serializer :
            Zenletia.Common.AST.Compound.CompoundSerializer<Miberia.T12Data.Sql.Ast.TdLogAccessFunctionMapping>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(
                Miberia.T12Data.Sql.Ast.TdLogAccessFunctionMapping node,
                Zenletia.Common.Serialization.SerializerContext ctx
            )
            {
                ctx.Write(node.Function);
                ctx.Write(node.Mapping);
                ctx.Write(node.Name);
            }

            /// <summary>
            /// Reads three values in write order and casts each one. A value of the wrong type
            /// fails the cast with InvalidCastException. Because the unvalidated constructor is
            /// used, null children are accepted.
            /// </summary>
            protected override Miberia.T12Data.Sql.Ast.TdLogAccessFunctionMapping CreateObject(
                Zenletia.Common.Serialization.SerializerContext ctx
            )
            {
                return new Miberia.T12Data.Sql.Ast.TdLogAccessFunctionMapping(
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    (Miberia.T12Data.Sql.Ast.TdKeyword)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlName)ctx.Read(),
                    0
                );
            }
        }

        /// <summary>
        /// Returned by Serializer.Key for this node type; TdLogAccessMacro's serializer returns a
        /// different constant.
        /// </summary>
        private const long uniqueKey = 639276723623757425L;

        /// <summary>
        /// Mutable builder that holds only Name. Function and Mapping come from the origin node in
        /// BuildImpl, and the builder has no way to set them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<
                Miberia.T12Data.Sql.Ast.TdLogAccessFunctionMapping
            >
        {
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> name;

            /// <summary>
            /// With an origin, the name member starts as origin.Name. Without one it stays unset
            /// until Name, SetNameBuilder or a slot proxy fills it.
            /// </summary>
            public Builder(
                Miberia.T12Data.Sql.Ast.TdLogAccessFunctionMapping origin = null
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
                    return Miberia.T12Data.Sql.Ast.TdConstants.LogAccessFunctionMapping;
                }
            }

            public Miberia.AnsiSql.AST.SqlName Name
            {
                get { return name.Value; }
                // The null-coalescing throw rejects null before SetValue runs, so nothing changes
                // on a null assignment.
                set
                {
                    name.SetValue(
                        value ?? throw new ArgumentNullException("value", "Name value can't be null."),
                        this
                    );
                }
            }

            /// <summary>
            /// Delegates to the base GetBuilder and passes the name member by ref, so the base can
            /// read and update the member in place.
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
            /// The lambda returns the builder's name field by ref, so the proxy works on the member
            /// itself rather than a copy.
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
            /// which keeps the origin's Function and Mapping.
            /// </summary>
            protected override Miberia.T12Data.Sql.Ast.TdLogAccessFunctionMapping BuildImpl()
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
                    // ArgumentNullException from that call, for example when no name was ever set,
                    // is turned into the exception from GetMissingMemberException.
                    try
                    {
                        return Miberia.T12Data.Sql.Ast.TdEmit.Instance.LogAccessFunctionMapping(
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
