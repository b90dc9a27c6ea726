/*
 * Models a restore option made of a file-or-password keyword, an operator, a value expression and
 * the optional recovery option inherited from TSqlRestoreOption. The internal constructors check
 * the three required members before anything is assigned, while the serializer's filler
 * constructor skips that check; serialization writes and reads the four parts in one fixed order.
 * Copy, Replace and CopyRestoreOption produce new nodes through TSqlEmit.Instance and leave
 * existing ones unchanged. The Builder holds the keyword directly, and holds the value and the
 * recovery option in Member slots that take either a node or a child builder; BuildImpl uses a
 * child builder's output in preference to a stored node.
 */
namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    public class TSqlFilePasswordRestoreOption : TSqlRestoreOption
    {
        #region Node Members

        /// <summary>
        /// The First and After attributes chain the members as keyword, Equal, Value, the same
        /// order that GetSlot and the serializer use.
        /// </summary>
        [First]
        public readonly TSqlFilePasswordKeyword FileOrPasswordKeyword;

        [After("FileOrPasswordKeyword")]
        public readonly SqlOperator Equal;

        [After("Equal")]
        public readonly SqlExpr Value;

        #endregion

        #region Metadata

        public const string NodeName = "FilePasswordRestoreOption";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by the serializer's Key property, identifying this node type to the
        /// serialization layer.
        /// </summary>
        private const long uniqueKey = 639276723842365886L;

        #endregion

        #region Factories

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlFilePasswordRestoreOption, Builder>
        {
            protected override TSqlFilePasswordRestoreOption CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlFilePasswordRestoreOption(ref location);
            }

            protected override TSqlFilePasswordRestoreOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlFilePasswordRestoreOption(text);
            }

            public override TSqlFilePasswordRestoreOption.Builder CreateBuilder(TSqlFilePasswordRestoreOption node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlFilePasswordRestoreOption>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TSqlFilePasswordRestoreOption node, SerializerContext ctx)
            {
                // Members are written in slot order with the inherited RecoveryOption last;
                // CreateObject reads them back by position, so reordering either side breaks the
                // round trip.
                ctx.Write(node.FileOrPasswordKeyword);
                ctx.Write(node.Equal);
                ctx.Write(node.Value);
                node.RecoveryOption.Serialize(ctx);
            }

            protected override TSqlFilePasswordRestoreOption CreateObject(SerializerContext ctx)
            {
                // The three casts expect these types at these positions in the stream; the filler
                // constructor then assigns the values without MemberValidation.
                return new TSqlFilePasswordRestoreOption((TSqlFilePasswordKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), Option<TSqlRestoreRecoveryOption>.Read(ctx), 0);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null member throws before
        /// the base constructor runs or any field is set; because it returns true, the keyword
        /// passes through unchanged. recoveryOption is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlFilePasswordRestoreOption(TSqlFilePasswordKeyword fileOrPasswordKeyword, SqlOperator equal, SqlExpr value, Option<TSqlRestoreRecoveryOption> recoveryOption)
                : this(
                    MemberValidation(fileOrPasswordKeyword, equal, value) ? fileOrPasswordKeyword : null, equal, value, recoveryOption,
                    0)
        { }


        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlFilePasswordKeyword fileOrPasswordKeyword, SqlOperator equal, SqlExpr value)
        {
            string key;
            // Members are checked in declaration order and the first null one names the exception;
            // for example, if Equal and Value are both null, only "Equal" is reported.
            if (fileOrPasswordKeyword == null) key = "FileOrPasswordKeyword";
            else if (equal == null) key = "Equal";
            else if (value == null) key = "Value";
            else key = null;

            if (key != null) throw new System.ArgumentNullException(key, "TSqlFilePasswordRestoreOption must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The int argument is never read; the base receives the recovery option and 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlFilePasswordRestoreOption(TSqlFilePasswordKeyword fileOrPasswordKeyword, SqlOperator equal, SqlExpr value, Option<TSqlRestoreRecoveryOption> recoveryOption, int __filler)
            : base(recoveryOption,0)
        {
            
            this.FileOrPasswordKeyword = fileOrPasswordKeyword;
            this.Equal = equal;
            this.Value = value;
        }

        /// <summary>
        /// Runs the same check as the other internal constructor, then forwards to the
        /// location-based constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlFilePasswordRestoreOption(TSqlFilePasswordKeyword fileOrPasswordKeyword, SqlOperator equal, SqlExpr value, Option<TSqlRestoreRecoveryOption> recoveryOption, ref
                                               LocationInfo locationInfo)
                : this(
                    ref locationInfo,
                    (MemberValidation(fileOrPasswordKeyword, equal, value) ? fileOrPasswordKeyword : null), equal, value,
                    recoveryOption)
        { }

        /// <summary>
        /// Passes the location and recovery option to the base and sets the three fields, with no
        /// null check at this point.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlFilePasswordRestoreOption(
            ref LocationInfo locationInfo,
            TSqlFilePasswordKeyword fileOrPasswordKeyword, SqlOperator equal, SqlExpr value, Option<TSqlRestoreRecoveryOption> recoveryOption)
            : base(ref locationInfo, recoveryOption)
        {
           
            this.FileOrPasswordKeyword = fileOrPasswordKeyword;
            this.Equal = equal;
            this.Value = value;
        }


        [ExcludeFromCodeCoverage]
        protected TSqlFilePasswordRestoreOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }


        [ExcludeFromCodeCoverage]
        protected internal TSqlFilePasswordRestoreOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, built by NodeFactory; the three fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlFilePasswordRestoreOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }


        [ExcludeFromCodeCoverage]
        protected TSqlFilePasswordRestoreOption(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Node behavior implementation

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.FilePasswordRestoreOption; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.FileOrPasswordKeyword);
                case 1: return slot.Fill(this.Equal);
                // The cast to ICompound selects the Fill overload that takes a compound for the
                // expression child.
                case 2: return slot.Fill((ICompound)this.Value);
                // The Option fills the slot itself, like the Choice in slot 0 of other nodes.
                case 3: return this.RecoveryOption.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        #endregion

        #region Factory

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlFilePasswordRestoreOption, Builder> Factory
        {
            get
            {
                return TSqlFilePasswordRestoreOption.factory ?? (TSqlFilePasswordRestoreOption.factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        protected override TSqlRestoreOption CopyRestoreOption(Option<TSqlRestoreRecoveryOption>? recoveryOption, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Passes only the recovery option and the token; the other members keep their values
            // because Copy treats a null argument as "keep".
            return Copy(recoveryOption: recoveryOption, trackerTokenSource: trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TSqlFilePasswordRestoreOption Copy(
            TSqlFilePasswordKeyword fileOrPasswordKeyword = default,
            SqlExpr value = default,
            Option<TSqlRestoreRecoveryOption>? recoveryOption = default,
            ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // Each null argument keeps the current member; Equal has no parameter and always comes
            // from this node. recoveryOption is nullable, so null keeps the current option, while
            // any supplied Option, even one holding no value, replaces it.
            TSqlFilePasswordRestoreOption copy = TSqlEmit.Instance.CreateFilePasswordRestoreOption(
                fileOrPasswordKeyword ?? this.FileOrPasswordKeyword,
                this.Equal,
                value ?? this.Value,
                recoveryOption ?? this.RecoveryOption);

            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All four parts, the recovery option included, pass through the replacer before the
            // emitter builds the new node.
            return TSqlEmit.Instance.CreateFilePasswordRestoreOption(
                ctx.Apply(this.FileOrPasswordKeyword),
                ctx.Apply(this.Equal),
                ctx.Apply(this.Value),
                ctx.Apply(this.RecoveryOption));

        }

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        

        public class Builder : CompoundBuilder<TSqlFilePasswordRestoreOption>
        {
            #region Builder members
        
            /// <summary>
            /// The keyword is a plain field, while value and recoveryOption are Member slots that
            /// hold either a node or a child builder set through the Get/Set builder methods; Equal
            /// has no builder member.
            /// </summary>
            private TSqlFilePasswordKeyword fileOrPasswordKeyword;
            private Member<SqlExpr> value;
            private Member<TSqlRestoreRecoveryOption> recoveryOption;
        
            #endregion
        
            #region BuilderFactories
        
            #endregion
        
            public Builder(TSqlFilePasswordRestoreOption origin = null)
                : base(origin)
            {
        
                if (origin != null)
                {
                    this.fileOrPasswordKeyword = origin.FileOrPasswordKeyword;
                    this.value.Value = origin.Value;
                    // The recovery option is copied only when the origin has one, so otherwise the
                    // slot stays empty.
                    if (origin.RecoveryOption.HasValue) { this.recoveryOption.Value = origin.RecoveryOption.Value; }
                }
            }
        
            public override int TypeId { get { return TSqlConstants.FilePasswordRestoreOption; } }
        
            public TSqlFilePasswordKeyword FileOrPasswordKeyword
            {
                get { return this.fileOrPasswordKeyword; }
                set
                {
                    // Null is refused only for a builder without an origin.
                    if (value == null && this.Origin == null)
                    {
                        throw new System.ArgumentNullException("value", "FileOrPasswordKeyword value can't be null.");
                    }
        
                    this.fileOrPasswordKeyword = value;
                    SetModified();
                }
            }
            public SqlExpr Value
            {
                get { return this.value.Value; }
                set
                 {
                     // Unlike in the keyword setter, a null Value is refused in every case,
                     // including while an origin is being edited.
                     this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);
                 }
            }
        

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The value slot is passed by reference so that the helper works on this builder's
                // own field.
                return GetBuilder(factory, ref this.value);
            }
        
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.value.SetBuilder(builder, this);
            }
        
            public MemberProxy<SqlExpr> GetValueSlot()
            {
                // The proxy reaches the field through a ref-returning lambda, so reads and writes
                // through it act on this builder's slot.
                return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.value);
            }
            public TSqlRestoreRecoveryOption RecoveryOption
            {
                get{ return this.recoveryOption.Value; }
                // Unlike Value, null goes on to SetValue unchecked, since the recovery option is
                // optional.
                set { this.recoveryOption.SetValue(value,this); }
            }
        
            public TBuilder GetRecoveryOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlRestoreRecoveryOption where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.recoveryOption);
            }
        
            public void SetRecoveryOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlRestoreRecoveryOption
            {
                this.recoveryOption.SetBuilder(builder, this);
            }
        
            public MemberProxy<TSqlRestoreRecoveryOption> GetRecoveryOptionSlot()
            {
                return CreateMemberProxy<Builder, TSqlRestoreRecoveryOption>(this, builder => ref builder.recoveryOption);
            }        
            
            protected override TSqlFilePasswordRestoreOption BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin the result comes from Copy, where a null keyword keeps the
                    // origin's, and the recovery option is wrapped with Option.New, using a child
                    // builder's output before the stored node.
                    return  Origin.Copy(fileOrPasswordKeyword,
                                         value.GetValue(),
                                         Option.New(recoveryOption.Builder?.Build() ?? recoveryOption.Value),                                         CopyTrackerToken);
                }
        
                try
                {
                    // A new node is emitted along with the builder's Comments, and no Equal is
                    // passed here; a missing required member surfaces as ArgumentNullException and
                    // is rethrown as the builder's missing-member exception.
                    return TSqlEmit.Instance.FilePasswordRestoreOption(
                        fileOrPasswordKeyword,
                        value.GetValue(),
                        recoveryOption.Builder?.Build() ?? recoveryOption.Value,
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        
        #endregion
    }
}
