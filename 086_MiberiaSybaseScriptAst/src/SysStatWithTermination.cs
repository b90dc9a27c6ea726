/*
 * Represents one top-level statement together with an optional terminating semicolon. It meets
 * ISysStatementWithTermination by exposing the statement and whether a semicolon is present. The
 * internal constructors reject a null statement before storing anything. Copy, Replace and the
 * Builder all create nodes through SysEmit. The serializer writes the two children in slot order,
 * statement then semicolon, and reads them back in that same order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Transact.Script.Ast;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Sybase.Script.Ast
{
    public class SysStatWithTermination : SysStat, ISysStatementWithTermination
    {
        public readonly IScriptTopLevelElement Stat;

        public readonly Option<SysPunctuator> Semicolon;

        public const string NodeName = "StatWithTermination";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723934884481;

        /// <summary>
        /// Every statement of this kind reports itself as a SQL statement relation.
        /// </summary>
        public RelationKind RelationKind => RelationKind.SqlStatement;

        public IScriptTopLevelElement GetStat ()
        {
            return this.Stat;
        }

        public bool HasTerminationToken ()
        {
            // True only when the optional semicolon is present.
            return this.Semicolon.HasValue;
        }

        /// <summary>
        /// Validation runs while the arguments are evaluated, so a null stat throws before any base
        /// constructor is reached.
        /// </summary>
        internal SysStatWithTermination ( IScriptTopLevelElement stat , Option<SysPunctuator> semicolon ) : this(MemberValidation(stat)? stat: null, semicolon, 0)
        {
        }

        private static bool MemberValidation(IScriptTopLevelElement stat )
        {
            // The exception's parameter name is SysStat.NodeName, "Stat", which names the missing
            // child.
            var @null = stat == null? SysStat.NodeName: null;
            if (@null != null)
            {
                throw new System.ArgumentNullException(@null, $"SysStatWithTermination must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The filler argument is unused and only picks this overload. No validation happens here,
        /// so the serializer can pass through whatever it reads.
        /// </summary>
        protected SysStatWithTermination ( IScriptTopLevelElement stat , Option<SysPunctuator> semicolon , int __filler ) : base(0)
        {
            this.Stat = stat;
            this.Semicolon = semicolon;
        }

        internal SysStatWithTermination ( IScriptTopLevelElement stat , Option<SysPunctuator> semicolon , ref LocationInfo locationInfo ) : this(ref locationInfo, MemberValidation(stat)? stat: null, semicolon)
        {
        }

        protected SysStatWithTermination ( ref LocationInfo locationInfo , IScriptTopLevelElement stat , Option<SysPunctuator> semicolon ) : base(ref locationInfo, false)
        {
            this.Stat = stat;
            this.Semicolon = semicolon;
        }

        protected SysStatWithTermination ( ref LocationInfo locationInfo , bool isError ) : base(ref locationInfo, isError)
        {
        }

        protected internal SysStatWithTermination ( Sequence<PlainAtom> text ) : base(text)
        {
        }

        protected internal SysStatWithTermination ( ref LocationInfo locationInfo ) : base(ref locationInfo, true)
        {
        }

        protected SysStatWithTermination ( PlainAtom node ) : base(node)
        {
        }

        protected override int AstType => SysConstants. StatWithTermination ;

        /// <summary>
        /// Slot 0 holds the statement and slot 1 the semicolon, matching SlotCount of 2; any other
        /// index throws.
        /// </summary>
        protected override int GetSlot ( int index , ref Slot slot )
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Stat);
                case 1: return this.Semicolon.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds") ;
        }

        protected override int SlotCount => 2;

        public static Factory <SysStatWithTermination, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null stat keeps the current statement, so Copy cannot clear it. The semicolon follows
        /// the same three-way rule as elsewhere: null keeps it, true creates a new one, false
        /// removes it. For example, Copy(semicolon: false) keeps Stat and drops the terminator.
        /// </summary>
        public SysStatWithTermination Copy ( IScriptTopLevelElement stat = null , System.Nullable <bool> semicolon = default(System.Nullable <bool>) , ICopyTrackerTokenSource trackerTokenSource = null )
        {
             var result = SysEmit.Instance.CreateStatWithTermination(stat?? this.Stat, semicolon.HasValue ? semicolon.Value ? (Option<SysPunctuator>) ( (SysPunctuator) Punctuator.Semicolon ) : (Option<SysPunctuator>) Option.Empty : this.Semicolon );
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through the replacer context before the node is rebuilt.
            return SysEmit.Instance.CreateStatWithTermination(ctx.Apply(this.Stat), ctx.Apply(this.Semicolon) );
        }
        private class NodeFactory : Factory<SysStatWithTermination, Builder>
        {
            protected override SysStatWithTermination CreateErrorNode ( ref LocationInfo location )
            {
                return new SysStatWithTermination(ref location);
            }

            protected override SysStatWithTermination CreateErrorNode ( Sequence<PlainAtom> text )
            {
                return new SysStatWithTermination(text);
            }

            public override Builder CreateBuilder ( SysStatWithTermination node )
            {
                return new Builder(node);
            }
        }

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SysStatWithTermination>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren ( SysStatWithTermination node , SerializerContext ctx )
            {
                // The statement is written before the semicolon, and CreateObject depends on this
                // order.
                ctx.Write<IScriptTopLevelElement>(node.Stat) ;
                node.Semicolon.Serialize(ctx) ;
            }

            protected override SysStatWithTermination CreateObject ( SerializerContext ctx )
            {
                // C# evaluates arguments left to right, so ctx.Read() takes the statement before
                // Option.Read takes the semicolon, mirroring WriteChildren.
                return new SysStatWithTermination((IScriptTopLevelElement)ctx.Read() , Option <SysPunctuator>. Read(ctx) , 0);
            }
        }

        public class Builder : CompoundBuilder<SysStatWithTermination>
        {
            public Builder ( SysStatWithTermination origin = null ) : base(origin)
            {
                if (origin != null)
                {
                    // Assigned through the member's Value directly rather than through the Stat
                    // property, so the property's null check and its modified-marking are
                    // bypassed.
                    this.stat.Value = origin.Stat ;
                    {
                            if (origin.Semicolon.HasValue)
                            {
                                // The flag becomes true only when the origin ends with a
                                // semicolon; otherwise it stays null, and Copy keeps the origin's
                                // missing terminator.
                                this.semicolon = origin.Semicolon.HasValue;
                            }

                    }
                }
            }
            public override int TypeId => SysConstants. StatWithTermination ;
            private Member<IScriptTopLevelElement> stat;
            private bool? semicolon;

            /// <summary>
            /// The setter refuses null, so a builder cannot be used to remove the statement.
            /// </summary>
            public IScriptTopLevelElement Stat { get => this.stat.Value ; set { this.stat.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"Stat value can't be null.") , this) ; } }

            public TBuilder GetStatBuilder<TNode, TBuilder> ( IBuilderFactory<TNode, TBuilder> factory ) where TNode : class, IScriptTopLevelElement where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Obtains a builder for the statement child from the given factory and keeps it in
                // the stat member, so edits made through it feed into this builder.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<IScriptTopLevelElement, TNode, TBuilder>(factory, ref this.stat) ;
            }

            public void SetStatBuilder<TNode> ( IAstBuilder<TNode> builder ) where TNode : class, IScriptTopLevelElement
            {
                this.stat.SetBuilder((IAstBuilder<IScriptTopLevelElement>)builder, this);
            }

            public MemberProxy<IScriptTopLevelElement> GetStatSlot ()
            {
                // The proxy works on the stat field by reference, so changes made through it reach
                // this builder.
                return CreateMemberProxy(this, c => ref c.stat);
            }

            public bool? Semicolon { get => this.semicolon; set { this.semicolon = value; SetModified(); } }

            protected override SysStatWithTermination BuildImpl ( )
            {
                if (this.Origin != null)
                {
                    // If the statement member holds null, Copy falls back to the origin's
                    // statement, which keeps the copy valid.
                    return this.Origin.Copy(this.stat.GetValue(), this.semicolon, this.CopyTrackerToken);
                }
                try
                {
                    return SysEmit.Instance.StatWithTermination(this.stat.GetValue() , this.semicolon , this.Comments);
                } catch (System.ArgumentNullException ex )
                {
                    // An ArgumentNullException from SysEmit is turned into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
