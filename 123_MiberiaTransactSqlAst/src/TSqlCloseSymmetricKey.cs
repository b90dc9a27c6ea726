/*
 * Defines the immutable syntax-tree node for a T-SQL statement made of a CLOSE keyword followed by
 * a close-symmetric option. The validating constructors reject a null child, while the serializer
 * and the error paths build nodes without that check. Children are reached by index through
 * GetSlot and SlotCount in syntax order, and Replace, the serializer and Copy walk them in that
 * same order. A node is never changed in place: Copy, Replace and the nested Builder each make a
 * new node through TSqlEmit, and Copy records its source with TrackCopy.
 */
using System;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;

#pragma warning disable 1591


namespace Miberia.Transact.Sql.Ast
{
  using Zenletia.Common;

    /// <summary>
    /// Represents a CloseSymmetricKey statement in a Transact SQL language script.
    /// </summary>
    /// <remarks>
    /// Syntax of the statement: <code>
    /// TSqlCloseSymmetricKey := "CLOSE" CloseSymmetricOption
    /// </code>
    /// </remarks>
    public class TSqlCloseSymmetricKey : SqlStat, ISqlTopLevelStatement, ISqlStatement, IStatement, IAst, IVisitable<IAst>, ILocatable, ISqlCompound, ICompound, ISql, IScriptTopLevelElement, ITSqlAst
    {
        /// <summary>
        /// Slot 0; readonly like every child, so a changed statement always means a new node.
        /// </summary>
        public readonly SqlKeyword Close;
        /// <summary>
        /// Slot 1, and the only child that Copy or the Builder can replace.
        /// </summary>
        public readonly ITSqlCloseSymmetricOption CloseSymmetricOption;
        public const string NodeName = "CloseSymmetricKey";

        #region Initialization

            /// <summary>
            /// Every constructor reads this as a discard. The class has no static constructor, so
            /// C# may otherwise delay running this initializer, and with it the read of
            /// TSqlLanguageServices.InitToken, until a static field is touched.
            /// </summary>
            private static readonly Nil InitToken = TSqlLanguageServices.InitToken;
        
        #endregion

        #region Constructors

            
            // Required by diff matching and serialization mechanisms.
            [ExcludeFromCodeCoverage]
            internal TSqlCloseSymmetricKey(SqlKeyword close, ITSqlCloseSymmetricOption closeSymmetricOption) : this(MemberValidation(close, closeSymmetricOption) ? close : default(SqlKeyword), closeSymmetricOption, 0){ }

            /// <summary>
            /// Called inside the constructor-initializer argument list, where a this(...) call
            /// allows no statements. It either throws or returns true, so the conditional always
            /// forwards close unchanged.
            /// </summary>
            [ExcludeFromCodeCoverage]
            static bool MemberValidation(SqlKeyword close, ITSqlCloseSymmetricOption closeSymmetricOption)
            {
               // Tests members in declaration order and names the first null one, so with both
               // null the reported name is Close.
               string message = close == null ? "Close" : closeSymmetricOption == null ? "CloseSymmetricOption" : null;
               if(message != null)
               {
                  // The member name becomes the exception's ParamName and the fixed text its
                  // message.
                  throw new ArgumentNullException(message, "TSqlCloseSymmetricKey must not contain null members.");
               }
               return true;
            }

            /// <summary>
            /// Unchecked constructor. The unused int only keeps this signature apart from the
            /// validating two-argument one, and the serializer calls it directly, so deserialized
            /// nodes skip the null check.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected TSqlCloseSymmetricKey(SqlKeyword close, ITSqlCloseSymmetricOption closeSymmetricOption, int __filler) : base(0)
            {
                _ = InitToken;
                this.Close = close;
                this.CloseSymmetricOption = closeSymmetricOption;
            }

            /// <summary>
            /// Validating variant that also carries a source location. It chains into the
            /// location-first constructor below, whose different parameter order keeps the two
            /// signatures distinct.
            /// </summary>
            [ExcludeFromCodeCoverage]
            internal TSqlCloseSymmetricKey(SqlKeyword close, ITSqlCloseSymmetricOption closeSymmetricOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(close, closeSymmetricOption) ? close : default(SqlKeyword), closeSymmetricOption){ }
            
            /// <summary>
            /// Assigns without checks and marks the node as not an error; validation happens only
            /// when it is reached through the constructor above.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected TSqlCloseSymmetricKey(ref LocationInfo locationInfo, SqlKeyword close, ITSqlCloseSymmetricOption closeSymmetricOption) : base(ref locationInfo, isError:false)
            {
                _ = InitToken;
                this.Close = close;
                this.CloseSymmetricOption = closeSymmetricOption;
            }

            // For creating error nodes (due to parsing errors).
            [ExcludeFromCodeCoverage]
            protected TSqlCloseSymmetricKey(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
            {
               // Error nodes never assign Close or CloseSymmetricOption, so both stay null and
               // readers must allow for that.
               _ = InitToken;
            }

            // For creating lexical error nodes (due to lexical errors).
            [ExcludeFromCodeCoverage]
            protected internal TSqlCloseSymmetricKey(Sequence<PlainAtom> text) : base(text)
            {
               // The raw text goes to the base class, and both children stay null here as well.
               _ = InitToken;
            }

            // For creating missing nodes (needed for merge conflicts).
            [ExcludeFromCodeCoverage]
            protected internal TSqlCloseSymmetricKey(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
            {
               _ = InitToken;
            }

            /// <summary>
            /// Special copy constructor that creates missing token copies of terminals in the node.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected TSqlCloseSymmetricKey(PlainAtom node) : base(node) { _ = InitToken; }

        #endregion

        #region Properties

            ///<summary>
            /// NodeTypeId.
            ///</summary>
            [ExcludeFromCodeCoverage]
            protected override int AstType
            {
                // Same constant as the Builder's TypeId, so a node and its builder report the same
                // kind.
                get { return TSqlConstants.CloseSymmetricKey; }
            }

        #endregion

        #region Implements Compound

            /// <summary>
            /// Maps index 0 to Close and 1 to CloseSymmetricOption; any other index, such as 2 or
            /// -1, throws. The cases must stay in step with SlotCount.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override int GetSlot(int index, ref Slot slot)
            {
                switch (index)
                {
                    case 0: return slot.Fill(this.Close);
                    case 1: return slot.Fill(this.CloseSymmetricOption);
                    default : throw new ArgumentException("Index out of bounds");
                }
            }

            /// <summary>
            /// Must equal the number of cases in GetSlot, so a loop over 0 to SlotCount-1 never
            /// reaches the throwing default.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override int SlotCount
            {
                get { return 2; }
            }

        #endregion

        #region Factory

            [ExcludeFromCodeCoverage]
            public static Factory<TSqlCloseSymmetricKey,Builder> Factory {
                // Built on first read and kept in the static field, so later reads return the same
                // NodeFactory.
                get { return factory ?? (factory = new NodeFactory()); }
            }
            static NodeFactory factory;

            [ExcludeFromCodeCoverage]
            class NodeFactory : Factory<TSqlCloseSymmetricKey,Builder> {

                /// <summary>
                /// Missing-node path: uses the location-only constructor, which flags the node as
                /// an error and leaves both children null.
                /// </summary>
                protected override TSqlCloseSymmetricKey CreateErrorNode(ref LocationInfo location)
                {
                    return new TSqlCloseSymmetricKey(ref location);
                }
                /// <summary>
                /// Lexical-error path: wraps the unparsed text run.
                /// </summary>
                protected override TSqlCloseSymmetricKey CreateErrorNode(Sequence<PlainAtom> text)
                {
                    return new TSqlCloseSymmetricKey(text);
                }

                /// <summary>
                /// The builder is seeded from node, so building it with no edits copies that node.
                /// </summary>
                public override Builder CreateBuilder(TSqlCloseSymmetricKey node)
                {
                    return new Builder(node);
                }
            }

            /// <summary>
            /// Type indentifier of the underlying serializable data node.
            /// </summary>
            const long uniqueKey = 639276723842394470;

        #endregion

        #region Copy

            /// <summary>
            /// Rebuilds through TSqlEmit instead of cloning fields. Close is always reused, and a
            /// null closeSymmetricOption keeps the current child, so Copy cannot clear it.
            /// TrackCopy then links the result to this node, with trackerTokenSource passed along.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TSqlCloseSymmetricKey Copy(ITSqlCloseSymmetricOption closeSymmetricOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
            {
                var result = TSqlEmit.Instance.CreateCloseSymmetricKey(
                    this.Close, 
                    closeSymmetricOption ?? this.CloseSymmetricOption
                );
                result.TrackCopy(this, trackerTokenSource);
                return result;
            }
            [ExcludeFromCodeCoverage]
            protected override Compound Replace(ReplacerContext ctx)
            {
               // Passes each child through ctx.Apply in slot order, so a replacer can substitute
               // either child, Close included, and builds a fresh node from the results.
               return TSqlEmit.Instance.CreateCloseSymmetricKey(ctx.Apply(this.Close), ctx.Apply(this.CloseSymmetricOption));
            }

        #endregion

        #region ILanguageCompound

            [ExcludeFromCodeCoverage]
            public override LanguageServices Services
            {
                get { return TSqlLanguageServices.Instance; }
            }

        #endregion
        
        #region Serialization

            /// <summary>
            /// Exported as an ISerializerDelegate so MEF composition can discover it; its Key ties
            /// it to this node type through uniqueKey.
            /// </summary>
            [ExcludeFromCodeCoverage]
            [Export(typeof(ISerializerDelegate))]
            internal class Serializer : CompoundSerializer<TSqlCloseSymmetricKey>
            {
                public override long Key
                {
                    get { return TSqlCloseSymmetricKey.uniqueKey; }
                }
                /// <summary>
                /// Writes children in slot order, and CreateObject must read them back in exactly
                /// this order with matching casts.
                /// </summary>
                protected override void WriteChildren(TSqlCloseSymmetricKey node, SerializerContext ctx)
                {
                    ctx.Write(node.Close);
                    ctx.Write(node.CloseSymmetricOption);
                }
                protected override TSqlCloseSymmetricKey CreateObject(SerializerContext ctx)
                {
                    // Goes through the unchecked constructor, so null children read from the
                    // stream are not rejected here.
                    return new TSqlCloseSymmetricKey((SqlKeyword)ctx.Read(), (ITSqlCloseSymmetricOption)ctx.Read(), 0);
                }
            }

        #endregion

        #region Builders

            /// <summary>
            /// Builder class for TSqlCloseSymmetricKey that lets you modify instances.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public class Builder : CompoundBuilder<TSqlCloseSymmetricKey>
            {
                /// <summary>
                /// With an origin, starts from that node's option. Close has no builder member and
                /// is taken from the origin when one exists.
                /// </summary>
                public Builder(TSqlCloseSymmetricKey origin = null) : base(origin)
                {
if(origin != null) {
                        closeSymmetricOption.Value = origin.CloseSymmetricOption;
}
}
                
                /// <summary>
                /// NodeTypeId.
                /// </summary>
                public override int TypeId
                {
                    get { return TSqlConstants.CloseSymmetricKey; }
                }

                private BaseBuilder.Member<ITSqlCloseSymmetricOption> closeSymmetricOption;
                public ITSqlCloseSymmetricOption CloseSymmetricOption
                {
                    get { return closeSymmetricOption.Value; }
                    // Rejects null at once, so this setter can never clear the child.
                    set { closeSymmetricOption.SetValue(value ?? throw new ArgumentNullException("value", "CloseSymmetricOption value can't be null."), this); }
                }
                /// <summary>
                /// Returns a nested builder for the child, working on the member field by reference
                /// so its edits land in this builder.
                /// </summary>
                public TBuilder GetCloseSymmetricOptionBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ITSqlCloseSymmetricOption where TBuilder : BaseBuilder, IAstBuilder<TNode>
                {
                    return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref closeSymmetricOption);
                }
                public void SetCloseSymmetricOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ITSqlCloseSymmetricOption
                {
                    closeSymmetricOption.SetBuilder(builder, this);
                }
                /// <summary>
                /// The ref-returning lambda gives the proxy direct access to the member field of
                /// this builder.
                /// </summary>
                public MemberProxy<ITSqlCloseSymmetricOption> GetCloseSymmetricOptionSlot() {
                    return CreateMemberProxy<Builder, ITSqlCloseSymmetricOption>(this, builder => ref builder.closeSymmetricOption);
                }
                
                /// <summary>
                /// With an origin, delegates to Copy with the current option and CopyTrackerToken;
                /// Comments is only passed on the other path. Without an origin it builds from
                /// scratch, and any ArgumentNullException from that call is turned into the
                /// builder's missing-member exception.
                /// </summary>
                protected override TSqlCloseSymmetricKey BuildImpl()
                {
                    if(this.Origin != null) {
                        return this.Origin.Copy(closeSymmetricOption.GetValue(), CopyTrackerToken);
                    }
                    try {
                        return TSqlEmit.Instance.CloseSymmetricKey(closeSymmetricOption.GetValue(), Comments);
                    }
                    catch(ArgumentNullException e) {
                        throw GetMissingMemberException(e);
                    }
                }
                
            }
        #endregion
    }
}
