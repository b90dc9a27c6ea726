/*
 * Represents an empty statement as an AST node whose only child is an optional semicolon
 * punctuator. Nodes come from the internal constructors, from Copy and Replace (both go through
 * SysEmit), from the nested Serializer, or from a Builder obtained through Factory. The Builder
 * stores the semicolon as a nullable flag. When it has an origin node it copies that node with the
 * flag; otherwise it asks SysEmit.EmptyStat to create a new node from the flag and the builder's
 * comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.Sybase.Script.Ast
{
    public class SysEmptyStat : SysStat
    {
        public readonly Option<SysPunctuator> Semicolon;

        public const string NodeName = "EmptyStat";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723934882164;

        /// <summary>
        /// There are no required members to check, so this never throws and always returns true. As
        /// a result, the internal constructors pass the semicolon through unchanged.
        /// </summary>
        private static bool MemberValidation()
        {
            var @null = (string)null;
            if (@null != null)
            {
                throw new System.ArgumentNullException(@null, $"SysEmptyStat must not contain null members.");
            }
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SysEmptyStat(Option<SysPunctuator> semicolon) : this(MemberValidation() ? semicolon : default, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SysEmptyStat(Option<SysPunctuator> semicolon, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? semicolon : default) { }

        /// <summary>
        /// The int argument is never read; it only picks this overload. This constructor sets the
        /// field without validation, which is why the serializer and the public paths that have
        /// already checked their input can use it.
        /// </summary>
        protected SysEmptyStat ( Option<SysPunctuator> semicolon , int __filler ) : base(0)
        {
            this.Semicolon = semicolon;
        }

        /// <summary>
        /// Builds a valid, non-error node that carries source location information.
        /// </summary>
        protected SysEmptyStat ( ref LocationInfo locationInfo , Option<SysPunctuator> semicolon ) : base(ref locationInfo, false)
        {
            this.Semicolon = semicolon;
        }

        protected SysEmptyStat ( ref LocationInfo locationInfo , bool isError ) : base(ref locationInfo, isError)
        {
        }

        protected internal SysEmptyStat ( Sequence<PlainAtom> text ) : base(text)
        {
        }

        /// <summary>
        /// Error-node path used by NodeFactory when only a location is known; the semicolon stays
        /// default.
        /// </summary>
        protected internal SysEmptyStat ( ref LocationInfo locationInfo ) : base(ref locationInfo, true)
        {
        }

        protected SysEmptyStat ( PlainAtom node ) : base(node)
        {
        }

        protected override int AstType => SysConstants. EmptyStat ;

        /// <summary>
        /// Slot 0 is the semicolon, consistent with SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        protected override int GetSlot ( int index , ref Slot slot )
        {
            switch (index)
            {
                case 0: return this.Semicolon.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds") ;
        }

        protected override int SlotCount => 1;

        /// <summary>
        /// The factory is created on first access and reused after that.
        /// </summary>
        public static Factory <SysEmptyStat, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null semicolon argument keeps this node's current semicolon, true puts in a fresh
        /// Punctuator.Semicolon, and false leaves it empty. For example, Copy(false) on a node with
        /// a semicolon gives a node without one.
        /// </summary>
        public SysEmptyStat Copy ( System.Nullable <bool> semicolon = default(System.Nullable <bool>) , ICopyTrackerTokenSource trackerTokenSource = null )
        {
             var result = SysEmit.Instance.CreateEmptyStat(semicolon.HasValue ? semicolon.Value ? (Option<SysPunctuator>) ( (SysPunctuator) Punctuator.Semicolon ) : (Option<SysPunctuator>) Option.Empty : this.Semicolon );
            // Registers the new node against the tracker source so the copy can be traced back to
            // this node.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context may substitute the semicolon before the node is rebuilt.
            return SysEmit.Instance.CreateEmptyStat(ctx.Apply(this.Semicolon) );
        }
        private class NodeFactory : Factory<SysEmptyStat, Builder>
        {
            protected override SysEmptyStat CreateErrorNode ( ref LocationInfo location )
            {
                return new SysEmptyStat(ref location);
            }

            protected override SysEmptyStat CreateErrorNode ( Sequence<PlainAtom> text )
            {
                return new SysEmptyStat(text);
            }

            public override Builder CreateBuilder ( SysEmptyStat node )
            {
                return new Builder(node);
            }
        }

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SysEmptyStat>
        {
            /// <summary>
            /// Identifies this node type in serialized data, so it must not collide with any other
            /// serializer key.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren ( SysEmptyStat node , SerializerContext ctx )
            {
                node.Semicolon.Serialize(ctx) ;
            }

            protected override SysEmptyStat CreateObject ( SerializerContext ctx )
            {
                // Reads the semicolon written by WriteChildren and uses the unvalidated filler
                // constructor, so the result has no location information.
                return new SysEmptyStat(Option <SysPunctuator>. Read(ctx) , 0);
            }
        }

        public class Builder : CompoundBuilder<SysEmptyStat>
        {
            public Builder ( SysEmptyStat origin = null ) : base(origin)
            {
                if (origin != null)
                {
                    {
                            // The flag is set only when the origin has a semicolon, so it is true
                            // or it stays null. A null flag makes Copy keep the origin's own
                            // semicolon.
                            if (origin.Semicolon.HasValue)
                            {
                                this.semicolon = origin.Semicolon.HasValue;
                            }

                    }
                }
            }
            public override int TypeId => SysConstants. EmptyStat ;
            private bool? semicolon;

            /// <summary>
            /// Assigning through the property marks the builder as modified.
            /// </summary>
            public bool? Semicolon { get => this.semicolon; set { this.semicolon = value; SetModified(); } }

            protected override SysEmptyStat BuildImpl ( )
            {
                if (this.Origin != null)
                {
                    // With an origin, the build is a Copy carrying the flag and the builder's copy
                    // tracker token.
                    return this.Origin.Copy(this.semicolon , this.CopyTrackerToken);
                }
                try
                {
                    return SysEmit.Instance.EmptyStat(this.semicolon , this.Comments);
                } catch (System.ArgumentNullException ex )
                {
                    // An ArgumentNullException raised during creation is converted into the
                    // builder's missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
