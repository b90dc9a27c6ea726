/*
 * Represents the MAX VALUE LENGTH option of a COLLECT USING clause as an immutable syntax-tree
 * node. The node holds an optional System keyword, a required MaxValueLength keyword, an optional
 * Number literal and the inherited optional ForCurrent. The node is built through TdEmit, the
 * nested Builder, or the nested Serializer when it is read back from a stream. Those members are
 * exposed in a fixed order through slot access, serialization, Copy and Replace, and that order
 * must stay the same in all four. The nested Builder collects changes and produces either a copy
 * of an existing node or a new node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdCollectUsingMaxValueLengthOption : TdCollectUsingOptions
    {
        #region Members
        /// <summary>
        /// The attributes put System first and each later member after the one it names: System,
        /// MaxValueLength, Number. GetSlot and the serializer follow the same order, with
        /// ForCurrent last.
        /// </summary>
        [First]
        public readonly Option<SqlKeyword> System;
        [After("System")]
        public readonly TdKeyword MaxValueLength;
        [After("MaxValueLength")]
        public readonly Option<SqlLiteral> Number;
        #endregion

        public const string NodeName = "CollectUsingMaxValueLengthOption";

        /// <summary>
        /// Returns true or throws, so a constructor initializer can call it inside an expression
        /// and it runs before the base constructor. System and Number may be empty options, so only
        /// MaxValueLength is checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword maxValueLength)
        {
            string missing = maxValueLength is null ? "MaxValueLength" : null;
            if (missing != null)
            {
                throw new System.ArgumentNullException(missing, "TdCollectUsingMaxValueLengthOption must not contain null members.");
            }
            return true;
        }

        #region Constructors

        #region Main Constructor
        /// <summary>
        /// The conditional always yields system, because MemberValidation either returns true or
        /// throws. The constructor then forwards to the protected constructor that has the int
        /// parameter, passing 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCollectUsingMaxValueLengthOption(Option<SqlKeyword> system, TdKeyword maxValueLength, Option<SqlLiteral> number, Option<TdForCurrent> forCurrent) : this(MemberValidation(maxValueLength) ? system : default, maxValueLength, number, forCurrent, 0) { }

        /// <summary>
        /// Same validation as above, but the node also keeps the given source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCollectUsingMaxValueLengthOption(Option<SqlKeyword> system, TdKeyword maxValueLength, Option<SqlLiteral> number, Option<TdForCurrent> forCurrent, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(maxValueLength) ? system : default, maxValueLength, number, forCurrent) { }

        /// <summary>
        /// Stores the members without validation. The serializer calls this constructor, so a node
        /// read back from a stream is not checked for a null MaxValueLength.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCollectUsingMaxValueLengthOption( Option<SqlKeyword> system,TdKeyword maxValueLength,Option<SqlLiteral> number,Option<TdForCurrent> forCurrent,int __filler):
            base(forCurrent, 0)
        {
            this.System = system;
            MaxValueLength = maxValueLength;
            Number = number;
        }

        [ExcludeFromCodeCoverage]
        protected TdCollectUsingMaxValueLengthOption( ref LocationInfo locationInfo,Option<SqlKeyword> system,TdKeyword maxValueLength,Option<SqlLiteral> number,Option<TdForCurrent> forCurrent): base(ref locationInfo, forCurrent)
        {
            this.System = system;
            MaxValueLength = maxValueLength;
            Number = number;
        }
        #endregion

        #region Error Constructors

        /// <summary>
        /// These error constructors set no members, so System, Number and ForCurrent stay at their
        /// default values and MaxValueLength stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCollectUsingMaxValueLengthOption( ref LocationInfo locationInfo,bool isError) : base(ref locationInfo, isError)
        {
        }


        [ExcludeFromCodeCoverage]
        protected internal TdCollectUsingMaxValueLengthOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCollectUsingMaxValueLengthOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCollectUsingMaxValueLengthOption(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #endregion

        #region Base Methods

        #region AstType

        /// <summary>
        /// Type id of this node kind; the Builder's TypeId returns the same constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.CollectUsingMaxValueLengthOption;
            }
        }

        #endregion

        #region Slot Access

        /// <summary>
        /// Maps index 0 to System, 1 to MaxValueLength, 2 to Number and 3 to ForCurrent. Optional
        /// members fill the slot through their Option, and the required keyword fills it directly.
        /// Any index outside 0..3 throws, which is why SlotCount is 4.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return System.Fill(ref slot);
                case 1: return slot.Fill(MaxValueLength);
                case 2: return Number.Fill(ref slot);
                case 3: return ForCurrent.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        #endregion

        #region Factory
        /// <summary>
        /// The factory is created on first read and then reused from the static field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdCollectUsingMaxValueLengthOption, TdCollectUsingMaxValueLengthOption.Builder> Factory
        {
            get
            {
                return factory ?? ( factory = new NodeFactory() );
            }
        }

        /// <summary>
        /// Supplies error nodes, from a location or from raw text, and builders for existing nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCollectUsingMaxValueLengthOption, TdCollectUsingMaxValueLengthOption.Builder>
        {
            protected override TdCollectUsingMaxValueLengthOption CreateErrorNode( ref LocationInfo location)
            {
                return new TdCollectUsingMaxValueLengthOption( ref location);
            }

            protected override TdCollectUsingMaxValueLengthOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCollectUsingMaxValueLengthOption(text);
            }

            public override TdCollectUsingMaxValueLengthOption.Builder CreateBuilder(TdCollectUsingMaxValueLengthOption node)
            {
                return new TdCollectUsingMaxValueLengthOption.Builder(node);
            }
        }

        private static NodeFactory factory;
        #endregion
        #endregion

        #region Copy

        /// <summary>
        /// Connects the base class's Copy to the typed Copy below, so a copy made through the base
        /// class keeps System and Number unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdCollectUsingOptions CopyCollectUsingOptions(System.Nullable<Option<TdForCurrent>> forCurrent,ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(forCurrent: forCurrent,trackerTokenSource: trackerTokenSource);
        }
        
        /// <summary>
        /// A null argument keeps the current value. For system, true sets the SYSTEM keyword and
        /// false clears it. For example, Copy(system: false) returns a node with System empty and
        /// the other members unchanged. MaxValueLength is always carried over and cannot be changed
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCollectUsingMaxValueLengthOption Copy(System.Nullable<bool> system = null,System.Nullable<Option<SqlLiteral>> number = null,System.Nullable<Option<TdForCurrent>> forCurrent = null,ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateCollectUsingMaxValueLengthOption(system: system.HasValue?(system.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.System : Option.Empty):this.System,maxValueLength: MaxValueLength,number: number.HasValue?number.Value:Number,forCurrent: forCurrent.HasValue?forCurrent.Value:ForCurrent);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion

        #region Replace

        /// <summary>
        /// Runs each child, including the required keyword, through the replacer context and builds
        /// a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateCollectUsingMaxValueLengthOption(system: ctx.Apply(this.System),maxValueLength: ctx.Apply(MaxValueLength),number: ctx.Apply(Number),forCurrent: ctx.Apply(ForCurrent));
        }

        #endregion

        #region Serializacion

        /// <summary>
        /// The MEF Export attribute lets composition find this serializer as an
        /// ISerializerDelegate. Key returns the fixed constant declared after the class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export( typeof( ISerializerDelegate ) )]
        internal class Serializer : CompoundSerializer<TdCollectUsingMaxValueLengthOption>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes the members in slot order. CreateObject must read them back in exactly this
            /// order.
            /// </summary>
            protected override void WriteChildren(TdCollectUsingMaxValueLengthOption node, SerializerContext ctx)
            {
                node.System.Serialize(ctx);
                ctx.Write(node.MaxValueLength);
                node.Number.Serialize(ctx);
                node.ForCurrent.Serialize(ctx);
            }

            /// <summary>
            /// Reads the members in the order WriteChildren wrote them and goes through the
            /// unvalidated constructor.
            /// </summary>
            protected override TdCollectUsingMaxValueLengthOption CreateObject(SerializerContext ctx)
            {
                return new TdCollectUsingMaxValueLengthOption(Option<SqlKeyword>.Read(ctx),(TdKeyword)ctx.Read(),Option<SqlLiteral>.Read(ctx),Option<TdForCurrent>.Read(ctx),0);
            }
        }
        
        private const long uniqueKey = 639276723623967393L;
        #endregion

        #region Builder
        /// <summary>
        /// Holds changes that can be edited before BuildImpl turns them into a node. The builder
        /// has no MaxValueLength member, so without an origin that keyword is not set from here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCollectUsingMaxValueLengthOption>
        {
            #region Members
            /// <summary>
            /// Three states: null leaves System unchanged when copying an origin, true adds the
            /// SYSTEM keyword, and false removes it.
            /// </summary>
            private bool? system;
            private SqlLiteral number;
            private BaseBuilder.Member<TdForCurrent> forCurrent;
            #endregion

            /// <summary>
            /// When origin is given, each member is copied only if present. An absent System leaves
            /// system null rather than false, so building unchanged keeps the origin's System as it
            /// was.
            /// </summary>
            public Builder(TdCollectUsingMaxValueLengthOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.System.HasValue)
                    {
                        system = origin.System.HasValue;
                    }
                    if (origin.Number.HasValue)
                    {
                        number = origin.Number.Value;
                    }
                    if (origin.ForCurrent.HasValue)
                    {
                        forCurrent.Value = origin.ForCurrent.Value;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.CollectUsingMaxValueLengthOption;
                }
            }

            /// <summary>
            /// Each setter calls SetModified, so the builder records that it was changed.
            /// </summary>
            public bool? System
            {
                get
                {
                    return system;
                }

                set
                {
                    system = value;
                    SetModified();
                }
            }

            public SqlLiteral Number
            {
                get
                {
                    return number;
                }

                set
                {
                    number = value;
                    SetModified();
                }
            }

            /// <summary>
            /// ForCurrent is stored through a Member, which can hold either a node or a nested
            /// builder. The setter passes this builder to SetValue.
            /// </summary>
            public TdForCurrent ForCurrent
            {
                get { return forCurrent.Value; }
                set { forCurrent.SetValue(value, this);}
            }

            /// <summary>
            /// Returns a builder for ForCurrent, created through the given factory and stored in
            /// the forCurrent member. BuildImpl builds it in preference to the stored value.
            /// </summary>
            public TBuilder GetForCurrentBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : TdForCurrent where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder<TdForCurrent, TNode, TBuilder>(factory, ref forCurrent);
            }

            public void SetForCurrentBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TdForCurrent
            {
                forCurrent.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the forCurrent field by reference, so edits made through it change
            /// this builder's member directly.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<TdForCurrent> GetForCurrentSlot()
            {
                return CreateMemberProxy(this, t => ref t.forCurrent);
            }

            /// <summary>
            /// With an origin, the builder copies it, and a null system keeps the origin's System.
            /// Without an origin, it asks TdEmit for a new node and passes the collected Comments
            /// along.
            /// </summary>
            protected override TdCollectUsingMaxValueLengthOption BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(system: system,number: number,forCurrent: Option.New(forCurrent.Builder?.Build() ?? forCurrent.Value),trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.CollectUsingMaxValueLengthOption(system: system,number: number,forCurrent: forCurrent.Builder?.Build() ?? forCurrent.Value,comments: Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // A null required member reported by TdEmit is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
