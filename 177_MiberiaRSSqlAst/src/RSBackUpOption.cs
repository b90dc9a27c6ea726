/*
 * Models the BACKUP = YES or NO table or view option as an immutable syntax node with two
 * children: the BACKUP keyword and a yes-or-no keyword. The internal constructors null-check both
 * children and then chain to protected constructors that only assign fields. The serializer and
 * the error factories call those protected constructors directly. Traversal reads the children
 * through GetSlot and SlotCount, and Replace builds a new node from transformed children. Copy and
 * the nested Builder make edited copies through RSEmit.Instance, and since the Builder exposes
 * only YesOrNo, an edit never changes Backup.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.RS.Sql.Ast;

#pragma warning disable
namespace Miberia.RS.Sql.Ast
{
    public class RSBackUpOption : SqlCompound, ISqlCreateTableOption, IRSAst, ISqlViewSpecification
    {
        /// <summary>
        /// Copied from RSLanguageServices.InitToken in the static constructor, so
        /// RSLanguageServices finishes its static initialization before the first node of this type
        /// is built.
        /// </summary>
        private static readonly Nil InitToken;

        static RSBackUpOption()
        {
            InitToken = RSLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null child throws before
        /// any base constructor runs; it either returns true or throws, so the conditional always
        /// passes backup through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSBackUpOption(SqlKeyword backup, RSYesOrNoKeyword yesOrNo)
            : this(MemberValidation(backup, yesOrNo) ? backup : default, yesOrNo, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword backup, RSYesOrNoKeyword yesOrNo)
        {
            // Members are checked in declaration order and only the first null one is reported;
            // with both null, the exception names Backup.
            var paramName = 
                backup == null ? "Backup" :
                yesOrNo == null ? "YesOrNo" :
                (string)null;

            if (paramName != null)
                throw new ArgumentNullException(paramName, "RSBackUpOption must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// Assigns the children without any null check. The int parameter only gives this overload
        /// a signature distinct from the validating one, and the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSBackUpOption(SqlKeyword backup, RSYesOrNoKeyword yesOrNo, int __filler)
            : base(0)
        {
            // Reads the static token so that every constructor path touches the state set up by
            // the static constructor.
            _ = InitToken;
            this.Backup = backup;
            this.YesOrNo = yesOrNo;
        }
        
        
        /// <summary>
        /// Runs the same null checks as the first constructor, then records the source location
        /// through the base and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSBackUpOption(SqlKeyword backup, RSYesOrNoKeyword yesOrNo, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(backup, yesOrNo) ? backup : default, yesOrNo)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected RSBackUpOption(ref LocationInfo locationInfo, SqlKeyword backup, RSYesOrNoKeyword yesOrNo)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Backup = backup;
            this.YesOrNo = yesOrNo;
        }
        
        [ExcludeFromCodeCoverage]
        protected RSBackUpOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal RSBackUpOption(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// NodeFactory uses this constructor for error nodes: it passes isError true and assigns no
        /// children, so Backup and YesOrNo stay null and code reading an error node must expect
        /// nulls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSBackUpOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected RSBackUpOption(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.BackUpOption; } }
        
        /// <summary>
        /// Exposes the children by position for generic traversal: slot 0 is Backup and slot 1 is
        /// YesOrNo. Any other index throws, and SlotCount must match the number of cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0:
                return slot.Fill(this.Backup);
            case 1:
                return slot.Fill(this.YesOrNo);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        
        private static NodeFactory factory;
        
        /// <summary>
        /// Creates the NodeFactory on first access and returns that same instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<RSBackUpOption, RSBackUpOption.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSBackUpOption, RSBackUpOption.Builder>
        {
            protected override RSBackUpOption CreateErrorNode(ref LocationInfo location)
            {
                return new RSBackUpOption(ref location);
            }
            
            protected override RSBackUpOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSBackUpOption(text);
            }

            public override RSBackUpOption.Builder CreateBuilder(RSBackUpOption node)
            {
                return new RSBackUpOption.Builder(node);
            }
        }

        
        /// <summary>
        /// Only YesOrNo can be swapped; Backup is always carried over. A null yesOrNo, which is the
        /// default, keeps the current value, so Copy() with no arguments gives an equivalent node,
        /// which is then passed to TrackCopy with the optional tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSBackUpOption Copy(RSYesOrNoKeyword yesOrNo = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var copyOfThis = RSEmit.Instance.CreateBackUpOption(this.Backup, yesOrNo == null ? this.YesOrNo : yesOrNo);
            this.TrackCopy(copyOfThis, trackerTokenSource);
            return copyOfThis;
        }
        
        /// <summary>
        /// Applies the replacer context to each child in slot order and builds a fresh node from
        /// the results, leaving this node unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateBackUpOption(
                ctx.Apply(this.Backup), 
                ctx.Apply(this.YesOrNo));
        }

        /// <summary>
        /// The name of the node type.
        /// </summary>
        public const string NodeName = "BackUpOption";
        
        
        /// <summary>
        /// Represents the TSQL keyword BACKUP in the grammar production: 'BACKUP = { YES | NO }'.
        /// </summary>
        public readonly SqlKeyword Backup;
        
        
        /// <summary>
        /// Represents one of the defined productions for optional element.
        /// </summary>
        public readonly RSYesOrNoKeyword YesOrNo;

        /// <summary>
        /// Exported as an ISerializerDelegate for MEF composition and identified by its Key.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<RSBackUpOption>
        {
            public override long Key { get { return uniqueKey; } }
            
            /// <summary>
            /// Writes Backup and then YesOrNo; CreateObject reads in the same order, so the two
            /// methods must change together.
            /// </summary>
            protected override void WriteChildren(RSBackUpOption node, SerializerContext ctx)
            {
                ctx.Write(node.Backup);
                ctx.Write(node.YesOrNo);
            }
            
            protected override RSBackUpOption CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the reads follow the write order; the
                // unchecked constructor is used, so no null check runs here.
                return new RSBackUpOption((SqlKeyword)ctx.Read(), (RSYesOrNoKeyword)ctx.Read(), 0);
            }
        }
        
        private const long uniqueKey = 639276723832966002L;

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return RSLanguageServices.Instance; } }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSBackUpOption>
        {
            /// <summary>
            /// When editing an existing node, only YesOrNo is preloaded; Backup always comes from
            /// the origin at build time.
            /// </summary>
            public Builder(RSBackUpOption origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.yesOrNo = origin.YesOrNo;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return RSConstants.BackUpOption;
                }
            }
            
            private RSYesOrNoKeyword yesOrNo;
            
            public RSYesOrNoKeyword YesOrNo
            {
                get
                {
                    return this.yesOrNo;
                }
                set
                {
                    // Null is rejected only for a fresh builder. With an origin, null is accepted
                    // and means the origin's YesOrNo is kept, because Copy treats null as no
                    // change.
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "YesOrNo value can't be null.");
                    }
                    this.yesOrNo = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, the result is a copy that shares the origin's Backup. Without one,
            /// RSEmit builds the node from yesOrNo and the collected comments, and any
            /// ArgumentNullException is rethrown as the exception returned by
            /// GetMissingMemberException.
            /// </summary>
            protected override RSBackUpOption BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.yesOrNo, this.CopyTrackerToken);
                }
                
                try
                {
                    return RSEmit.Instance.BackUpOption(this.yesOrNo, this.Comments);
                }
                catch (ArgumentNullException nullArg)
                {
                    throw GetMissingMemberException(nullArg);
                }
            }
        }
        
    }
}
