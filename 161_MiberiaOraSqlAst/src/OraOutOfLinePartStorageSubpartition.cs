/*
 * Defines an immutable syntax-tree node for an out-of-line partition storage subpartition, holding
 * a keyword, a name and a sequence of nested table, LOB or varray column properties. Nodes come
 * from validating constructors, from error constructors reached through NodeFactory, or from the
 * Serializer, which writes and reads the three children in a fixed order. The nested Builder edits
 * Name and Props and produces a new node, either as a tracked Copy of an origin node or through
 * OraEmit, so existing nodes are never changed.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast {
	public class OraOutOfLinePartStorageSubpartition : OraCompound {
        public const string NodeName = "OutOfLinePartStorageSubpartition";

        private static NodeFactory factory;
        /// <summary>
        /// Reported as the Serializer's Key; the other serializer in this document uses a different
        /// value.
        /// </summary>
        private const long uniqueKey = 639276723778279394L;

	    /// <summary>
	    /// Set once by a constructor; the validating constructors ensure none of the three is null,
	    /// while the error-node constructors never assign them, so they stay null there.
	    /// </summary>
	    public readonly OraKeyword Subpartition;
	   public readonly SqlName Name;
	   public readonly Sequence<OraNestedTableOrLobStorageOrVarrayColProp> Props;

        /// <summary>
        /// MemberValidation runs inside the this(...) argument so it throws before the chained
        /// constructor assigns any field; it only ever returns true, so subpartition itself is
        /// passed on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraOutOfLinePartStorageSubpartition(OraKeyword subpartition, SqlName name, Sequence<OraNestedTableOrLobStorageOrVarrayColProp> props)
            : this((MemberValidation(subpartition, name, props) ? subpartition : default(OraKeyword)), name, props, 0) {}

        /// <summary>
        /// Checks in syntax order and reports only the first null: with Name and Props both null,
        /// the exception's parameter name is "Name".
        /// </summary>
        [ExcludeFromCodeCoverage]
            private static bool MemberValidation(OraKeyword subpartition, SqlName name, Sequence<OraNestedTableOrLobStorageOrVarrayColProp> props) {
            String s = ((subpartition == null) ? "Subpartition" : ((name == null) ? "Name" : ((props == null) ? "Props" : default(String))));
            if ((s != null)) {
                throw new ArgumentNullException(s, "OraOutOfLinePartStorageSubpartition must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int parameter only separates this signature from the internal one; it assigns
        /// without any null check and calls base(0) with no location, which is the path
        /// Serializer.CreateObject uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraOutOfLinePartStorageSubpartition(OraKeyword subpartition, SqlName name, Sequence<OraNestedTableOrLobStorageOrVarrayColProp> props, int __filler)
            : base(0) {
            Subpartition = subpartition;
            Name = name;
            Props = props;
        }

        /// <summary>
        /// Same validate-then-chain pattern as the first constructor, with source location info
        /// passed on to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraOutOfLinePartStorageSubpartition(OraKeyword subpartition, SqlName name, Sequence<OraNestedTableOrLobStorageOrVarrayColProp> props, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(subpartition, name, props) ? subpartition : default(OraKeyword)), name, props) {}

        [ExcludeFromCodeCoverage]
        protected OraOutOfLinePartStorageSubpartition(ref LocationInfo locationInfo, OraKeyword subpartition, SqlName name, Sequence<OraNestedTableOrLobStorageOrVarrayColProp> props)
            : base(ref locationInfo, false) {
            Subpartition = subpartition;
            Name = name;
            Props = props;
        }

        /// <summary>
        /// This and the next three constructors create error nodes and leave all three members
        /// unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraOutOfLinePartStorageSubpartition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraOutOfLinePartStorageSubpartition(Sequence<PlainAtom> text)
            : base(text) {
        }

        /// <summary>
        /// Passes true for isError, so a node built from a location alone is always marked as an
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraOutOfLinePartStorageSubpartition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected OraOutOfLinePartStorageSubpartition(PlainAtom node)
            : base(node) {
        }

        

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.OutOfLinePartStorageSubpartition; }
        }

        /// <summary>
        /// Slot indices follow syntax order: 0 keyword, 1 name, 2 properties, matching SlotCount of
        /// 3; any other index throws. Props fills the slot itself instead of being passed as one
        /// child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Subpartition);
                case 1:
                    return slot.Fill(Name);
                case 2:
                    return Props.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        /// <summary>
        /// Created on first access and cached in the static field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraOutOfLinePartStorageSubpartition, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Subpartition is always kept, and a null argument means "keep the current value", so Copy
        /// cannot clear a member; for example Copy(props: p) gives the same keyword and name with
        /// p. TrackCopy then links the new node through trackerTokenSource.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraOutOfLinePartStorageSubpartition Copy(SqlName name = null, Sequence<OraNestedTableOrLobStorageOrVarrayColProp> props = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraOutOfLinePartStorageSubpartition newNode = OraEmit.Instance.CreateOutOfLinePartStorageSubpartition(Subpartition,name ?? Name,props ?? Props);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }


        /// <summary>
        /// Unlike Copy, every child, the keyword included, is passed through ctx.Apply before the
        /// node is rebuilt.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OraEmit.Instance.CreateOutOfLinePartStorageSubpartition(ctx.Apply(Subpartition), ctx.Apply(Name), ctx.Apply(Props));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraOutOfLinePartStorageSubpartition, Builder>
        {
            protected override OraOutOfLinePartStorageSubpartition CreateErrorNode(ref LocationInfo location)
            {
                return new OraOutOfLinePartStorageSubpartition(ref location);
            }

            protected override OraOutOfLinePartStorageSubpartition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraOutOfLinePartStorageSubpartition(text);
            }

            public override Builder CreateBuilder(OraOutOfLinePartStorageSubpartition node)
            {
                return new Builder(node);
            }
        }
		
		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraOutOfLinePartStorageSubpartition>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            /// <summary>
            /// The write order keyword, name, properties must match the read order in CreateObject,
            /// or children would be cast to the wrong types.
            /// </summary>
            protected override void WriteChildren(OraOutOfLinePartStorageSubpartition node, SerializerContext ctx)
            {
                ctx.Write(node.Subpartition);
                ctx.Write(node.Name);
                node.Props.Serialize(ctx);
            }

            /// <summary>
            /// Uses the unvalidated constructor, so a node read here is not checked for null
            /// members.
            /// </summary>
            protected override OraOutOfLinePartStorageSubpartition CreateObject(SerializerContext ctx)
            {
                return new OraOutOfLinePartStorageSubpartition((OraKeyword)ctx.Read(), (SqlName)ctx.Read(), Sequence<OraNestedTableOrLobStorageOrVarrayColProp>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Only Name and Props are editable; the keyword is never held here and comes from the
        /// origin or from OraEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraOutOfLinePartStorageSubpartition>
        {
            private Member<SqlName> name;
			private Sequence<OraNestedTableOrLobStorageOrVarrayColProp> props;
            private SequenceBuilder<OraNestedTableOrLobStorageOrVarrayColProp> propsBuilder;

		    /// <summary>
		    /// With an origin both members start from its values; without one they stay unset until
		    /// assigned.
		    /// </summary>
		    public Builder(OraOutOfLinePartStorageSubpartition origin = null)
                : base(origin) {
                if (origin != null) {
                        name.Value = origin.Name;
						props = origin.Props;
				}
            }

            public override int TypeId
            {
                get { return OraConstants.OutOfLinePartStorageSubpartition; }
            }

            public SqlName Name
            {
                get { return name.Value; }
                set
                {
                    // Null is rejected at once, so a missing name shows up when setting it rather
                    // than at build time.
                    name.SetValue(((value)
                                   ?? throw new ArgumentNullException("value", "Name value can't be null.")),
                                  this);
                }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                    return GetBuilder(factory, ref name);
                }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
                    name.SetBuilder(builder, this);
                }

            public MemberProxy<SqlName> GetNameSlot() {
                    // The ref-returning lambda gives the proxy direct access to the name field
                    // rather than to a copy of it.
                    return CreateMemberProxy(this, (builder) => ref (builder.name));
                }
			

			public SequenceBuilder<OraNestedTableOrLobStorageOrVarrayColProp> PropsBuilder
            {
                // Created lazily and seeded with the current props; once it exists, BuildImpl uses
                // its result instead of props.
                get { return propsBuilder ?? ((propsBuilder = CreateSequenceBuilder<OraNestedTableOrLobStorageOrVarrayColProp>(props))); }
            }

            public Sequence<OraNestedTableOrLobStorageOrVarrayColProp> Props
            {
                get { return props; }
                // Resetting propsBuilder makes sure the assigned sequence wins over edits made
                // through an earlier PropsBuilder; SetModified marks the builder as changed.
                set
                {
                	props = value;
                    SetModified();
                    propsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, Copy keeps the origin's keyword and records the copy under
            /// CopyTrackerToken; otherwise OraEmit builds a fresh node with Comments, and an
            /// ArgumentNullException from it becomes a missing-member error from
            /// GetMissingMemberException.
            /// </summary>
            protected override OraOutOfLinePartStorageSubpartition BuildImpl()
            {
                if (Origin != null) {
                return Origin.Copy(name.GetValue(),propsBuilder?.Build() ?? props,CopyTrackerToken);
                }
                try {return OraEmit.Instance.OutOfLinePartStorageSubpartition(name.GetValue(),propsBuilder?.Build() ?? props,Comments);
                } catch (ArgumentNullException e) {throw GetMissingMemberException(e);}
			}
        }
    }
}
