/*
 * An immutable syntax-tree node that acts as a name: a column name in a CTAS column list, followed
 * by any number of inline constraint sequences. Name lookups (Names, GetName) are answered
 * entirely by the inner Name child. Both children are checked for null at construction and exposed
 * in slot order Name, InlineConstraints, which is also the serialization order. Copy, Replace and
 * the Builder all create nodes through OraEmit.Instance. A static token copied from
 * OraLanguageServices is read by every constructor.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    ///<remarks>
    /// <para>
    ///  Syntax: 
    /// </para>
    ///<code lang="antlr4">  Name InlineConstraints*
    /// </code>
    ///</remarks>
    public class OraCtasColumnName : SqlName
    {
        /// <summary>
        /// Required inner name to which every name query delegates.
        /// </summary>
        public readonly SqlName Name;
        /// <summary>
        /// Zero or more constraint sequences that must not be null; they appear after Name.
        /// </summary>
        [After("Name")]
        public readonly Sequence<OraColumnConstraintSequence> InlineConstraints;
        public const string NodeName = "CtasColumnName";
        /// <summary>
        /// Set only by the static constructor, from OraLanguageServices.InitToken.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Serializer returns this as its Key to identify the node type.
        /// </summary>
        private const long uniqueKey = 639276723778631363L;

        /// <summary>
        /// Yields exactly one entry: the inner Name in NameFormat.Simple.
        /// </summary>
        public override IEnumerable<string> Names
        {
            get
            {
                yield return Name.GetName(NameFormat.Simple);
            }
        }

        /// <summary>
        /// Forwards the format unchanged to the inner Name, so this node reports the same name as
        /// its child.
        /// </summary>
        public override string GetName(NameFormat format)
        {
            return Name.GetName(format);
        }

        /// <summary>
        /// Validation runs in the initializer, so nulls throw before base construction. The ternary
        /// always returns name because validation returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCtasColumnName( SqlName name, Sequence<OraColumnConstraintSequence> inlineConstraints )
            : this(MemberValidation(name, inlineConstraints) ? name : default(SqlName), inlineConstraints, (int)0)
        {
        }

        /// <summary>
        /// Checks Name first, so the exception names the first null member. For example, if both
        /// arguments are null, the parameter name is "Name".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName name,Sequence<OraColumnConstraintSequence> inlineConstraints)
        {
            var message = name is null ? "Name" : inlineConstraints is null ? "InlineConstraints" : null;

            if (message != null)
            {
                throw new ArgumentNullException(message, "OraCtasColumnName must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns the fields without validation; __filler only selects this overload, and
        /// Serializer.CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCtasColumnName( SqlName name, Sequence<OraColumnConstraintSequence> inlineConstraints, int __filler )
            : base(0)
        {
            _ = InitToken; // trigger ctor
            Name = name;
            InlineConstraints = inlineConstraints;
        }
        /// <summary>
        /// Validates both members, then records location through the overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCtasColumnName( SqlName name, Sequence<OraColumnConstraintSequence> inlineConstraints, ref LocationInfo locationInfo )
                : this(locationInfo: ref locationInfo, name: MemberValidation(name, inlineConstraints) ? name : default(SqlName), inlineConstraints)
            {
            }
        /// <summary>
        /// Builds a non-error node at the given location and does not check its arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCtasColumnName( ref LocationInfo locationInfo, SqlName name, Sequence<OraColumnConstraintSequence> inlineConstraints )
            : base(ref locationInfo, isError: false)
        {
            _ = InitToken; // trigger ctor
            Name = name;
            InlineConstraints = inlineConstraints;
        }

        /// <summary>
        /// Leaves Name and InlineConstraints at their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCtasColumnName( ref LocationInfo locationInfo, bool isError )
            : base(locationInfo: ref locationInfo, isError: isError)
        {
            _ = InitToken; // trigger ctor
        }
        /// <summary>
        /// Error node from raw text, used by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCtasColumnName( Sequence<PlainAtom> text )
                : base(text: text)
            {
            _ = InitToken; // trigger ctor
            }
        /// <summary>
        /// Always marks the node as an error, with default children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCtasColumnName( ref LocationInfo locationInfo )
                : base(locationInfo: ref locationInfo, isError: true)
            {
            _ = InitToken; // trigger ctor
            }
        [ExcludeFromCodeCoverage]
        protected OraCtasColumnName(PlainAtom node) : base(node)
        {
            _ = InitToken; // trigger ctor
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.CtasColumnName; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 maps to Name and 1 to InlineConstraints, matching SlotCount 2. Any other
            // index throws ArgumentException.
            switch (index)
            {
                default:
                    throw new ArgumentException("Index out of bounds");
                case 0:
                    return slot.Fill(Name);
                case 1:
                    return InlineConstraints.Fill(ref slot);
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;


        ///<summary>
        /// Node factory.
        ///</summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<OraCtasColumnName, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// A null argument keeps the current child; an empty sequence passed in replaces it.
        /// TrackCopy relates the result to this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCtasColumnName Copy(SqlName name = null, Sequence<OraColumnConstraintSequence> inlineConstraints = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var n = OraEmit.Instance.CreateCtasColumnName( name ?? this.Name, inlineConstraints ?? this.InlineConstraints);
            TrackCopy(n, trackerTokenSource);
            return n;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace( ReplacerContext ctx )
        {
            // Both children pass through ctx.Apply, and a new node is emitted from them.
            return OraEmit.Instance.CreateCtasColumnName(ctx.Apply(Name), ctx.Apply(InlineConstraints));
        }

        ///<summary>
        /// Gets the stored language services for this node.
        ///</summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        /// <summary>
        /// Reading OraLanguageServices.InitToken here causes OraLanguageServices to be
        /// type-initialized before any instance of this class exists.
        /// </summary>
        static OraCtasColumnName()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        /// <summary>
        /// Supplies error nodes and builders to the shared Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCtasColumnName, Builder>
        {
            protected override OraCtasColumnName CreateErrorNode( ref LocationInfo location )
            {
                return new OraCtasColumnName(locationInfo: ref location);
            }
            protected override OraCtasColumnName CreateErrorNode( Sequence<PlainAtom> text )
            {
                return new OraCtasColumnName(text: text);
            }

            public override Builder CreateBuilder(OraCtasColumnName node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate. The write order Name then InlineConstraints must
        /// match the read order in CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCtasColumnName>
        {
            public override long Key => OraCtasColumnName.uniqueKey;
            protected override void WriteChildren(OraCtasColumnName node, SerializerContext ctx)
            {
                ctx.Write((SqlName)node.Name);
                ((Sequence<OraColumnConstraintSequence>)node.InlineConstraints).Serialize(ctx);
            }
            /// <summary>
            /// Reads Name, then the constraint sequence, and builds without null validation.
            /// </summary>
            protected override OraCtasColumnName CreateObject(SerializerContext ctx)
                 => new OraCtasColumnName((SqlName)ctx.Read(), (Sequence<OraColumnConstraintSequence>)Sequence<OraColumnConstraintSequence>.Read(ctx), __filler: 0);
        }
        ///<summary>
        /// Builder.
        ///</summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraCtasColumnName>
        {
            #region Members
            /// <summary>
            /// Holds either a name value or a child builder.
            /// </summary>
            Member<SqlName> name;
            /// <summary>
            /// Plain sequence value, used when inlineConstraintsBuilder has not been created.
            /// </summary>
            Sequence<OraColumnConstraintSequence> inlineConstraints;
            /// <summary>
            /// Created lazily from inlineConstraints. Once it exists, BuildImpl uses its output in
            /// place of the plain sequence.
            /// </summary>
            SequenceBuilder<OraColumnConstraintSequence> inlineConstraintsBuilder;
            #endregion Members

            /// <summary>
            /// Copies both children from the origin so an unchanged builder rebuilds the same
            /// content.
            /// </summary>
            public Builder(OraCtasColumnName origin = default(OraCtasColumnName)) : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                    inlineConstraints = origin.InlineConstraints;
                }
            }
            public override int TypeId { get { return OraConstants.CtasColumnName; } }
            /// <summary>
            /// The setter rejects null and registers the value with this builder.
            /// </summary>
            public SqlName Name { get { return name.Value; } set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); } }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref name); }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName { name.SetBuilder(builder, this); }
            public MemberProxy<SqlName> GetNameSlot()
            {
                // The proxy accesses the field by reference, so writes through it change this
                // builder.
                return CreateMemberProxy(this, static builder => ref builder.name);
            }
            /// <summary>
            /// The first access seeds the sequence builder from the current inlineConstraints
            /// value.
            /// </summary>
            public SequenceBuilder<OraColumnConstraintSequence> InlineConstraintsBuilder { get { return inlineConstraintsBuilder ?? (inlineConstraintsBuilder = CreateSequenceBuilder(inlineConstraints)); } }
            public Sequence<OraColumnConstraintSequence> InlineConstraints
            {
                get { return inlineConstraints; }
                // Discards any sequence builder, so the assigned sequence takes effect at build
                // time instead of stale builder contents.
                set { inlineConstraints = value; SetModified(); inlineConstraintsBuilder = null; }
            }

            /// <summary>
            /// With an origin, the node is rebuilt via Copy, which keeps copy tracking. Otherwise
            /// it is emitted fresh. In both cases the sequence builder's output wins over the plain
            /// sequence, and an ArgumentNullException from emission becomes the missing-member
            /// exception.
            /// </summary>
            protected override OraCtasColumnName BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(name.GetValue(), inlineConstraintsBuilder?.Build() ?? inlineConstraints, this.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.CtasColumnName( name.GetValue(), inlineConstraintsBuilder?.Build() ?? inlineConstraints);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
