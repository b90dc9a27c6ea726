/*
 * Represents an object-name privilege target as an immutable syntax node with an optional Object
 * keyword, an optional DoubleColon operator and a required name. Nodes are made in several ways:
 * through validating internal constructors, through the TSqlEmit calls in Copy and Replace, by the
 * serializer, or by the nested Builder. The Builder records the two optional tokens as nullable
 * flags and produces a node either by copying an origin or by emitting a fresh one. Children are
 * exposed to generic traversal through three ordered slots, and the serializer writes and reads
 * them in that same order. Error nodes built from a location or from raw text leave the member
 * fields unassigned.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class TSqlObjectNamePrivileges : TSqlCompound, ISqlObjectNamePrivileges
    {
        /// <summary>
        /// Optional leading keyword. Copy and the builder do not carry the token itself; they carry
        /// a nullable flag that recreates or drops it.
        /// </summary>
        public readonly Option<SqlKeyword> Object;
        /// <summary>
        /// Optional operator placed between the keyword and the name. It is handled by the same
        /// flag rule as Object.
        /// </summary>
        public readonly Option<SqlOperator> DoubleColon;
        /// <summary>
        /// Required member. The validating constructors, the builder setter and BuildImpl's catch
        /// each turn a null value into an exception.
        /// </summary>
        public readonly SqlName ObjectName;

        public const string NodeName = "ObjectNamePrivileges";

        #region Constructor/Matching/Properties/Indexers/Methods

        /// <summary>
        /// Returns true when objectName is set and otherwise throws ArgumentNullException naming
        /// ObjectName. It returns bool so it can sit inside a constructor-initializer conditional
        /// and run before the base constructor; the ': default' branch is never reached.
        /// </summary>
        static bool MemberValidation(SqlName objectName)
        {
            string badMember;
            if (objectName == null)
            {
                badMember = "ObjectName";
            }
            else
            {
                return true;
            }
            throw new System.ArgumentNullException(badMember, "TSqlObjectNamePrivileges must not contain null members.");
        }
        /// <summary>
        /// Validating entry point without a location. The trailing 0 selects the filler overload,
        /// which passes 0 to the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlObjectNamePrivileges(Option<SqlKeyword> @object, Option<SqlOperator> doubleColon, SqlName objectName) : this(MemberValidation(objectName) ? @object : default, doubleColon, objectName, 0) { }

        /// <summary>
        /// Runs the same validation, then forwards the location to the base constructor with
        /// isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlObjectNamePrivileges(Option<SqlKeyword> @object, Option<SqlOperator> doubleColon, SqlName objectName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(objectName) ? @object : default, doubleColon, objectName) { }

        /// <summary>
        /// Unvalidated constructor; the int parameter only separates its signature from the
        /// internal overload with the same members. The serializer calls it directly, so
        /// deserialized members skip MemberValidation.
        /// </summary>
        protected TSqlObjectNamePrivileges(Option<SqlKeyword> @object, Option<SqlOperator> doubleColon, SqlName objectName, int __filler)
            : base(0)
        {
            Object = @object;
            DoubleColon = doubleColon;
            ObjectName = objectName;
        }

        protected TSqlObjectNamePrivileges(ref LocationInfo locationInfo, Option<SqlKeyword> @object, Option<SqlOperator> doubleColon, SqlName objectName)
            : base(ref locationInfo, false)
        {
            Object = @object;
            DoubleColon = doubleColon;
            ObjectName = objectName;
        }

        /// <summary>
        /// Location-based constructor with a caller-chosen error flag that assigns no members.
        /// </summary>
        protected TSqlObjectNamePrivileges(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode for raw atom text; no members are assigned.
        /// </summary>
        protected internal TSqlObjectNamePrivileges(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always passes isError true; NodeFactory uses it for error nodes at a location.
        /// </summary>
        protected internal TSqlObjectNamePrivileges(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        protected TSqlObjectNamePrivileges(PlainAtom node)
            : base(node)
        {
        }

        protected override int AstType
        {
            get
            {
                return TSqlConstants.ObjectNamePrivileges;
            }
        }

        /// <summary>
        /// Maps slot index to child in source order: 0 Object, 1 DoubleColon, 2 ObjectName.
        /// Optional members fill through Option.Fill, and any index outside 0..2 throws, matching
        /// SlotCount.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return Object.Fill(ref slot);
                case 1: return DoubleColon.Fill(ref slot);
                case 2: return slot.Fill(ObjectName);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            get { return 3; }
        }
        #endregion
        #region Factory
        /// <summary>
        /// Created on first access and then reused from the factory field. NodeFactory supplies
        /// error nodes and wraps an existing node in a Builder.
        /// </summary>
        public static Factory<TSqlObjectNamePrivileges, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private static NodeFactory factory;

        private class NodeFactory : Factory<TSqlObjectNamePrivileges, Builder>
        {
            protected override TSqlObjectNamePrivileges CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlObjectNamePrivileges(ref location);
            }

            protected override TSqlObjectNamePrivileges CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlObjectNamePrivileges(text);
            }

            public override Builder CreateBuilder(TSqlObjectNamePrivileges node)
            {
                return new Builder(node);
            }
        }
        #endregion
        #region Clone
        public TSqlObjectNamePrivileges Copy(bool? @object = null, bool? doubleColon = null, SqlName objectName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var clone = TSqlEmit.Instance.CreateObjectNamePrivileges(@object == null ? this.Object : @object == true ?(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Object : Option.Empty, doubleColon == null ? this.DoubleColon : doubleColon == true ?(SqlOperator)Miberia.AnsiSql.AST.Operator.DoubleColon : Option.Empty, objectName ?? this.ObjectName);
            TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        /// <summary>
        /// Passes every child, including empty options, through ctx.Apply and emits a new node. The
        /// fields are readonly, so this node is unchanged.
        /// </summary>
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateObjectNamePrivileges(ctx.Apply(Object), ctx.Apply(DoubleColon), ctx.Apply(ObjectName));
        }

        #endregion
        #region Serialization
        /// <summary>
        /// Exported as ISerializerDelegate and identified by Key. WriteChildren and CreateObject
        /// must use the same order, Object, DoubleColon, ObjectName, or reading falls out of step
        /// with writing.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlObjectNamePrivileges>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TSqlObjectNamePrivileges node, SerializerContext ctx)
            {
                node.Object.Serialize(ctx);
                node.DoubleColon.Serialize(ctx);
                ctx.Write(node.ObjectName);
            }

            protected override TSqlObjectNamePrivileges CreateObject(SerializerContext ctx)
            {
                return new TSqlObjectNamePrivileges(
                    /*@object: */Option<SqlKeyword>.Read(ctx),
                    /*doubleColon: */Option<SqlOperator>.Read(ctx),
                    /*objectName: */(SqlName)ctx.Read(),
0    /* filler */);
            }
        }

        /// <summary>
        /// Value returned by Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723842316865;
        #endregion
        #region Builder
        public class Builder : CompoundBuilder<TSqlObjectNamePrivileges>
        {
            /// <summary>
            /// Null means unset. When building from an origin, null keeps the origin's token, true
            /// adds one and false removes it.
            /// </summary>
            private bool? @object;
            private bool? doubleColon;
            /// <summary>
            /// Holds the name as a value or as a nested builder attached through
            /// SetObjectNameBuilder; BuildImpl reads it with GetValue.
            /// </summary>
            private Member<SqlName> objectName;

            /// <summary>
            /// Flags are set only when the origin has the token, so an absent token leaves the flag
            /// null rather than false. Because the node is then built through Copy, both cases keep
            /// the token absent.
            /// </summary>
            public Builder(TSqlObjectNamePrivileges origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if(origin.Object.HasValue) this.@object = origin.Object.HasValue;
                    if(origin.DoubleColon.HasValue) this.doubleColon = origin.DoubleColon.HasValue;
                    this.objectName.Value = origin.ObjectName;
                }
            }

            public override int TypeId
            {
                get { return TSqlConstants.ObjectNamePrivileges; }
            }

            /// <summary>
            /// Gets or sets the value of Object.
            /// </summary>
            public bool? Object
            {
                get
                {
                    return @object;
                }
                set
                {
                    @object = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Gets or sets the value of DoubleColon.
            /// </summary>
            public bool? DoubleColon
            {
                get
                {
                    return doubleColon;
                }
                set
                {
                    doubleColon = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Gets or sets the value of ObjectName.
            /// </summary>
            public SqlName ObjectName
            {
                get
                {
                    return this.objectName.Value; ;
                }
                set
                {
                    // Null is rejected at assignment instead of surfacing later at build time.
                    this.objectName.SetValue( value ?? throw new System.ArgumentNullException(nameof(value), "ObjectName value can't be null."), this);
                }
            }
            /// <summary>
            /// Returns a typed builder for the name, obtained through the base GetBuilder on the
            /// objectName member by reference.
            /// </summary>
            public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.objectName);
            }
            public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.objectName.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the field through a ref-returning lambda, so edits made through it
            /// change this builder's member.
            /// </summary>
            public MemberProxy<SqlName> GetObjectNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.objectName);
            }

            /// <summary>
            /// With an origin, builds by Copy, so flags left null keep the origin's tokens. Without
            /// one, it emits a new node with the collected Comments. An ArgumentNullException
            /// raised there, such as for an unset name, becomes the base builder's missing-member
            /// exception.
            /// </summary>
            protected override TSqlObjectNamePrivileges BuildImpl()
            {
                if (Origin != null)
                        return Origin.Copy(@object: @object, doubleColon: doubleColon, objectName: this.objectName.GetValue(), trackerTokenSource: this.CopyTrackerToken);
                try
                {
                    return TSqlEmit.Instance.ObjectNamePrivileges(this.objectName.GetValue(), /*@object: */ @object, /*doubleColon: */ doubleColon, /*comments: */ Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
