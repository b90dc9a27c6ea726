/*
 * Defines the syntax tree node for a FILESTREAM restore option: a keyword, an opening punctuator,
 * a directory-name assignment, a closing punctuator and an optional recovery option, which the
 * TSqlRestoreOption base class holds. The internal constructors check that the four required
 * children are not null, then chain to protected constructors that store them. GetSlot, Copy,
 * Replace and the Serializer all visit the children in the same order. Copy and Replace rebuild
 * nodes through TSqlEmit. The nested Builder edits only DirectoryName and RecoveryOption; it
 * rebuilds either from an origin node or from scratch.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
    public partial class TSqlFilestreamWithOption
    {
        public const string NodeName = "FilestreamWithOption";

        /// <summary>
        /// Returned by Serializer.Key so that serialized data can be matched back to this node
        /// type.
        /// </summary>
        private const long uniqueKey = 639276723842367378L;

        /// <summary>
        /// Created on the first read of Factory and cached afterwards.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// MemberValidation either throws or returns true, so the ternary always passes filestream
        /// on unchanged; the trailing 0 selects the protected overload that stores the members
        /// without checking them again.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlFilestreamWithOption(TSqlKeyword filestream, SqlPunctuator lpar, TSqlKeywordEqualsExpr directoryName, SqlPunctuator rpar, Option<TSqlRestoreRecoveryOption> recoveryOption)
            : this(MemberValidation(filestream, lpar, directoryName, rpar) ? filestream : null, lpar, directoryName, rpar, recoveryOption, 0)
        {
        }

        /// <summary>
        /// Checks the required children in declaration order and reports only the first null one;
        /// for example, if both lpar and rpar are null, the exception names "Lpar". The recovery
        /// option is an Option and is not checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword filestream, SqlPunctuator lpar, TSqlKeywordEqualsExpr directoryName, SqlPunctuator rpar)
        {
            var source = filestream == null ? "Filestream" : lpar == null ? "Lpar" : directoryName == null ? "DirectoryName" : rpar == null ? "Rpar" : null;
            if (source != null)
            {
                throw new System.ArgumentNullException(source, "TSqlFilestreamWithOption must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the children with no null checks; Serializer.CreateObject calls this overload
        /// directly, so nodes read back from serialized data skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlFilestreamWithOption(TSqlKeyword filestream, SqlPunctuator lpar, TSqlKeywordEqualsExpr directoryName, SqlPunctuator rpar, Option<TSqlRestoreRecoveryOption> recoveryOption, int __filler)
            : base(recoveryOption, 0)
        {
            Filestream = filestream;
            Lpar = lpar;
            DirectoryName = directoryName;
            Rpar = rpar;
        }

        /// <summary>
        /// Same validation as the first constructor, but it keeps the caller's location information
        /// instead of the plain base(recoveryOption, 0) path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlFilestreamWithOption(TSqlKeyword filestream, SqlPunctuator lpar, TSqlKeywordEqualsExpr directoryName, SqlPunctuator rpar, Option<TSqlRestoreRecoveryOption> recoveryOption, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(filestream, lpar, directoryName, rpar) ? filestream : null, lpar, directoryName, rpar, recoveryOption)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlFilestreamWithOption(ref LocationInfo locationInfo, TSqlKeyword filestream, SqlPunctuator lpar, TSqlKeywordEqualsExpr directoryName, SqlPunctuator rpar, Option<TSqlRestoreRecoveryOption> recoveryOption)
            : base(ref locationInfo, recoveryOption)
        {
            Filestream = filestream;
            Lpar = lpar;
            DirectoryName = directoryName;
            Rpar = rpar;
        }

        /// <summary>
        /// Lets subclasses choose whether the node is flagged as an error; no children are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlFilestreamWithOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; the child fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlFilestreamWithOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always creates an error node (isError true); NodeFactory.CreateErrorNode uses this
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlFilestreamWithOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlFilestreamWithOption(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.FilestreamWithOption;
            }
        }

        /// <summary>
        /// Slot indexes follow the field order Filestream, Lpar, DirectoryName, Rpar, then
        /// RecoveryOption. The optional last child fills the slot through its own Option.Fill, so
        /// an empty option is handled there. Any index outside 0 to 4 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Filestream);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(DirectoryName);
                case 3: return slot.Fill(Rpar);
                case 4: return RecoveryOption.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 5;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlFilestreamWithOption, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Passes null as the directory name, so Copy keeps this node's current DirectoryName and
        /// replaces only the recovery option when one is given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TSqlRestoreOption CopyRestoreOption(Option<TSqlRestoreRecoveryOption>? recoveryOption, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(null, recoveryOption, trackerTokenSource);
        }

        /// <summary>
        /// Only DirectoryName and RecoveryOption can be replaced; Filestream, Lpar and Rpar are
        /// always reused from this node. A null directoryName keeps the current one. A null
        /// recoveryOption keeps the current option, but a nullable that holds a value replaces it,
        /// even an empty Option, which clears it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlFilestreamWithOption Copy(TSqlKeywordEqualsExpr directoryName = null, Option<TSqlRestoreRecoveryOption>? recoveryOption = default(Option<TSqlRestoreRecoveryOption>?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateFilestreamWithOption(Filestream, Lpar, directoryName ?? DirectoryName, Rpar, recoveryOption.HasValue ? recoveryOption.Value : RecoveryOption);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Runs every child, including the keyword and punctuators, through the replacer context
        /// and emits a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateFilestreamWithOption(ctx.Apply(Filestream), ctx.Apply(Lpar), ctx.Apply(DirectoryName), ctx.Apply(Rpar), ctx.Apply(RecoveryOption));
        }

        /// <summary>
        /// Supplies error nodes and builders for this node type to the shared Factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlFilestreamWithOption, Builder>
        {
            protected override TSqlFilestreamWithOption CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlFilestreamWithOption(ref location);
            }

            protected override TSqlFilestreamWithOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlFilestreamWithOption(text);
            }

            public override Builder CreateBuilder(TSqlFilestreamWithOption node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported under ISerializerDelegate so a composition container can find it; the Key ties
        /// it to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlFilestreamWithOption>
        {
            public override long Key
            {
                get
                {
                    return TSqlFilestreamWithOption.uniqueKey;
                }
            }

            /// <summary>
            /// The write order here must match the read order in CreateObject, or the children are
            /// cast to the wrong types when read back.
            /// </summary>
            protected override void WriteChildren(TSqlFilestreamWithOption node, SerializerContext ctx)
            {
                ctx.Write(node.Filestream);
                ctx.Write(node.Lpar);
                ctx.Write(node.DirectoryName);
                ctx.Write(node.Rpar);
                node.RecoveryOption.Serialize(ctx);
            }

            protected override TSqlFilestreamWithOption CreateObject(SerializerContext ctx)
            {
                // Reads the four children in the order they were written and uses the unchecked
                // constructor.
                return new TSqlFilestreamWithOption((TSqlKeyword)(object)ctx.Read(), (SqlPunctuator)(object)ctx.Read(), (TSqlKeywordEqualsExpr)(object)ctx.Read(), (SqlPunctuator)(object)ctx.Read(), Option<TSqlRestoreRecoveryOption>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Holds editable values for DirectoryName and RecoveryOption only; the keyword and
        /// punctuators come from the origin node or are produced by TSqlEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlFilestreamWithOption>
        {
            private Member<TSqlKeywordEqualsExpr> directoryName;

            private Member<TSqlRestoreRecoveryOption> recoveryOption;

            /// <summary>
            /// When an origin is given, seeds the members from it; a recovery option is copied only
            /// when the origin has one, so an empty option leaves the member unset.
            /// </summary>
            public Builder(TSqlFilestreamWithOption origin = null)
                 : base(origin)
            {
                if (origin != null)
                {
                    directoryName.Value = origin.DirectoryName;
                    if (origin.RecoveryOption.HasValue)
                    {
                        recoveryOption.Value = origin.RecoveryOption.Value;
                    }

                }

            }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.FilestreamWithOption;
                }
            }

            public TSqlKeywordEqualsExpr DirectoryName
            {
                get
                {
                    return directoryName.Value;
                }

                set
                {
                    // Rejects null, because DirectoryName is a required child.
                    directoryName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(DirectoryName)} value can't be null."), this);
                }
            }

            /// <summary>An AST builder corresponding to the DirectoryName parameter</summary>
            public TBuilder GetDirectoryNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlKeywordEqualsExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref directoryName);
            }

            /// <summary>Sets a builder for the DirectoryName parameter.</summary>
            public void SetDirectoryNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlKeywordEqualsExpr
            {
                directoryName.SetBuilder(builder, this);
            }

            /// <summary>A getter method for DirectoryName.</summary>
            public MemberProxy<TSqlKeywordEqualsExpr> GetDirectoryNameSlot()
            {
                return CreateMemberProxy<Builder, TSqlKeywordEqualsExpr>(this, it => ref it.directoryName);
            }

            /// <summary>
            /// Unlike DirectoryName, the setter passes the value on without a null check.
            /// </summary>
            public TSqlRestoreRecoveryOption RecoveryOption
            {
                get
                {
                    return recoveryOption.Value;
                }

                set
                {
                    recoveryOption.SetValue(value, this);
                }
            }

            /// <summary>An AST builder corresponding to the RecoveryOption parameter</summary>
            public TBuilder GetRecoveryOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlRestoreRecoveryOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref recoveryOption);
            }

            /// <summary>Sets a builder for the RecoveryOption parameter.</summary>
            public void SetRecoveryOptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlRestoreRecoveryOption
            {
                recoveryOption.SetBuilder(builder, this);
            }

            /// <summary>A getter method for RecoveryOption.</summary>
            public MemberProxy<TSqlRestoreRecoveryOption> GetRecoveryOptionSlot()
            {
                return CreateMemberProxy<Builder, TSqlRestoreRecoveryOption>(this, it => ref it.recoveryOption);
            }

            /// <summary>
            /// With an origin, the node is rebuilt through Copy so the original tokens are kept.
            /// Without one, TSqlEmit creates the whole node together with the builder's comments.
            /// In both paths a nested recovery-option builder, if set, is built and takes
            /// precedence over the plain value.
            /// </summary>
            protected override TSqlFilestreamWithOption BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(directoryName.GetValue(), recoveryOption.Builder?.Build() ?? recoveryOption.Value, CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.FilestreamWithOption(directoryName.GetValue(), recoveryOption.Builder?.Build() ?? recoveryOption.Value, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // Turns a null-argument failure from TSqlEmit into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }

        }

    }

}
