/*
 * Represents an Oracle directory location specifier as an immutable syntax node with three child
 * slots: an optional directory expression, an optional colon, and a required literal. Nodes are
 * created through OraEmit, through the error-node factory, or by the serializer reading children
 * back in the order WriteChildren wrote them. Copy and Replace both rebuild through OraEmit rather
 * than mutating, and the nested Builder either edits an existing node through Copy or assembles a
 * new one. Only LocationSpecifier is checked for null; the two Option members may be empty.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

#pragma warning disable 1591, 1573

namespace Miberia.Ora.Sql.Ast {
    using Miberia.AnsiSql.AST;
    public class OraDirectoryLocationSpecifier : OraCompound {
        public readonly Option<SqlExpr> DirectoryName;
        public readonly Option<SqlPunctuator> Colon;
        public readonly SqlLiteral LocationSpecifier;
        public const string NodeName = "DirectoryLocationSpecifier";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723778814568L;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlLiteral locationSpecifier) {
            var invalidValuesNames =
                new string?[]
                {
                    locationSpecifier == null ? "LocationSpecifier" : null
                }
                .Where(n => n != null);
            if (invalidValuesNames.Any()) {
                throw new ArgumentNullException(invalidValuesNames.First(), "OraDirectoryLocationSpecifier must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The ternary always yields directoryName, since MemberValidation either returns true or
        /// throws. It exists only to force validation to run before chaining to the storing
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDirectoryLocationSpecifier(Option<SqlExpr> directoryName, Option<SqlPunctuator> colon, SqlLiteral locationSpecifier) : this(MemberValidation(locationSpecifier) ? directoryName : default, colon, locationSpecifier, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraDirectoryLocationSpecifier(Option<SqlExpr> directoryName, Option<SqlPunctuator> colon, SqlLiteral locationSpecifier, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(locationSpecifier) ? directoryName : default, colon, locationSpecifier) { }

        /// <summary>
        /// The unused __filler argument only tells this overload apart from the public one, so it
        /// stores members without validating them. The serializer relies on it when rebuilding
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDirectoryLocationSpecifier(
                Option<SqlExpr> directoryName, 
                Option<SqlPunctuator> colon, 
                SqlLiteral locationSpecifier, 
                int __filler)
              : base(0) {
            this.DirectoryName = directoryName;
            this.Colon = colon;
            this.LocationSpecifier = locationSpecifier;
        }

        /// <summary>
        /// Stores members together with source location information. The false passed to the base
        /// marks the node as not an error node, unlike the single-argument location overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDirectoryLocationSpecifier(
                ref LocationInfo locationInfo, 
                Option<SqlExpr> directoryName, 
                Option<SqlPunctuator> colon, 
                SqlLiteral locationSpecifier)
              : base(ref locationInfo, false) {
            this.DirectoryName = directoryName;
            this.Colon = colon;
            this.LocationSpecifier = locationSpecifier;
        }

        [ExcludeFromCodeCoverage]
        protected OraDirectoryLocationSpecifier(ref LocationInfo locationInfo, bool isError)
              : base(ref locationInfo, isError) {            
        }

        [ExcludeFromCodeCoverage]
        protected internal OraDirectoryLocationSpecifier(Sequence<PlainAtom> text)
              : base(text) {            
        }

        [ExcludeFromCodeCoverage]
        protected internal OraDirectoryLocationSpecifier(ref LocationInfo locationInfo)
              : base(ref locationInfo, true) {            
        }

        [ExcludeFromCodeCoverage]
        protected OraDirectoryLocationSpecifier(PlainAtom node) : base(node) {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.DirectoryLocationSpecifier;        

        /// <summary>
        /// Slot order 0, 1, 2 follows source order (directory, colon, literal) and must stay in
        /// step with SlotCount. The Option members fill themselves, while the required literal is
        /// filled directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch(index) {
                case 0: return DirectoryName.Fill(ref slot);
                case 1: return Colon.Fill(ref slot);
                case 2: 
                    return slot.Fill(LocationSpecifier);
                default:
                    throw new ArgumentException("Index out of bounds");
            }  
        }        

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;        

        /// <summary>
        /// The factory is created on first access and then cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraDirectoryLocationSpecifier, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// A null argument means keep the current value. For colon, true inserts the standard colon
        /// punctuator and false removes it. For example, Copy(colon: false) yields the same
        /// directory and literal with Colon empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDirectoryLocationSpecifier Copy(Option<SqlExpr>? directoryName = null, bool? colon = null, SqlLiteral locationSpecifier = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            OraDirectoryLocationSpecifier copyVar = OraEmit.Instance.CreateDirectoryLocationSpecifier(
                    directoryName == null ? DirectoryName : directoryName.Value, 
                    colon == null ? Colon : (colon.Value ? (Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Colon : Option.Empty), 
                    locationSpecifier == null ? LocationSpecifier : locationSpecifier);
            // Records the link between this node and its copy, using the optional token source.
            TrackCopy(copyVar, trackerTokenSource);
            return copyVar;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateDirectoryLocationSpecifier(
                    ctx.Apply(DirectoryName), 
                    ctx.Apply(Colon), 
                    ctx.Apply(LocationSpecifier));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraDirectoryLocationSpecifier, Builder> {
            /// <summary>
            /// Error nodes carry only a location or raw text and leave every member unset.
            /// </summary>
            protected override OraDirectoryLocationSpecifier CreateErrorNode(ref LocationInfo location) {
                return new OraDirectoryLocationSpecifier(ref location);
            }

            protected override OraDirectoryLocationSpecifier CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraDirectoryLocationSpecifier(text);
            }

            public override Builder CreateBuilder(OraDirectoryLocationSpecifier node) {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraDirectoryLocationSpecifier> {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraDirectoryLocationSpecifier node, SerializerContext ctx) {
                // Write order must match the read order in CreateObject: directory, colon,
                // literal.
                node.DirectoryName.Serialize(ctx);
                node.Colon.Serialize(ctx);
                ctx.Write(node.LocationSpecifier);
            }

            protected override OraDirectoryLocationSpecifier CreateObject(SerializerContext ctx) {
                return new OraDirectoryLocationSpecifier(
                    Option<SqlExpr>.Read(ctx),
                    Option<SqlPunctuator>.Read(ctx),
                    (SqlLiteral)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDirectoryLocationSpecifier> {
            private BaseBuilder.Member<SqlExpr> directoryName;
            /// <summary>
            /// Tri-state: null means unset, which Copy reads as keep the origin's value, and true
            /// or false means add or drop the colon.
            /// </summary>
            private bool? colon;            
            private SqlLiteral locationSpecifier;

            public Builder(OraDirectoryLocationSpecifier origin = null) : base(origin) {
                if (origin != null) {
                    // Members are copied only when present, so an empty directory leaves the
                    // member slot unset.
                    if (origin.DirectoryName.HasValue){
                        directoryName.Value = origin.DirectoryName.Value;
                    }
                    if (origin.Colon.HasValue){
                        colon = origin.Colon.HasValue ;
                    }
                    locationSpecifier = origin.LocationSpecifier;
                }
            }            

            public override int TypeId => OraConstants.DirectoryLocationSpecifier;            

            public SqlExpr DirectoryName {
                get {
                    return directoryName.Value;
                }

                set {
                    directoryName.SetValue(value, this);
                }
            }

            public TBuilder GetDirectoryNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder: BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref directoryName);
            }
            public void SetDirectoryNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr {
                directoryName.SetBuilder(builder, this);
            }
            /// <summary>
            /// Exposes the directoryName member by reference through a static lambda, so callers
            /// can read or replace it in place.
            /// </summary>
            public MemberProxy<SqlExpr> GetDirectoryNameSlot() => CreateMemberProxy(this, static (OraDirectoryLocationSpecifier.Builder builder) => ref builder.directoryName);

            public bool? Colon {
                get {
                    return colon;
                }

                set {
                    colon = value;
                    SetModified();
                }
            }

            public SqlLiteral LocationSpecifier {
                get {
                    return locationSpecifier;
                }

                set {
                    // Null is rejected only for a new node. When editing an origin, null passes
                    // through to Copy, where it means keep the origin's literal.
                    if ((base.Origin == null ) && (value == null)){
                        throw new ArgumentNullException(nameof(value), "LocationSpecifier value can't be null.");
                    }
                    locationSpecifier = value;
                    SetModified();
                }
            }

            protected override OraDirectoryLocationSpecifier BuildImpl() {
                if (Origin != null) {
                    // A directory builder, if one was set, takes priority over a stored value. The
                    // result is wrapped in Option.New before Copy, and colon and locationSpecifier
                    // go through unchanged, so nulls keep the origin's values.
                    return Origin.Copy(Option.New((directoryName.Builder as IBuilder<SqlExpr>)?.Build() ?? directoryName.Value),
                            colon, 
                            locationSpecifier, CopyTrackerToken);
                }
                try {
                    // The argument order here (literal, directory, colon, comments) differs from
                    // the field order. Comments collected on the builder are passed only on this
                    // new-node path.
                    return OraEmit.Instance.DirectoryLocationSpecifier(                            
                             locationSpecifier,
                            ((directoryName.Builder as IBuilder<SqlExpr>)?.Build() ?? directoryName.Value),
                            colon,
                            Comments);
                } catch (ArgumentNullException ex) {
                    // Turns the null-member exception thrown by validation into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}

#pragma warning restore 1591, 1573
