/*
 * Models an immutable syntax tree node with three children: a left name, a punctuator and a right
 * name. Its name list and rendered text are built from those children. Internal constructors
 * reject null children before the protected constructors store them, and other protected
 * constructors create error nodes for the factory. Generic tree code sees the children through
 * GetSlot in the order Left, At, Right, and the serializer writes and reads them in that same
 * order. Copy, Replace and the nested Builder each create a new node through OraEmit.Instance
 * instead of changing this one.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.Collections.Generic;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    using Miberia.AnsiSql.AST;


    /// <summary>
    /// Derives from SqlName so it can stand wherever a name is expected; its Names and GetName
    /// answers come from Left and Right.
    /// </summary>
    public class OraAtDbLinkName : SqlName, IOraAst
    {
        public readonly SqlName Left;
        public readonly SqlPunctuator At;
        public readonly SqlName Right;
        public const string NodeName = "AtDbLinkName";
        private static readonly Nil InitToken;
        /// <summary>
        /// Returned as Serializer.Key to tag this node type's serialized form.
        /// </summary>
        private const long uniqueKey = 639276723779950331L;
        public override IEnumerable<string> Names => ReturnNames();
        
        /// <summary>
        /// Yields every name of Left in Left's own order, then exactly one more: Right's simple
        /// name. If Left yields a and b, the result is a, b, then Right's simple name.
        /// </summary>
        private IEnumerable<string> ReturnNames()
        {
            foreach (var name in this.Left.Names)
                yield return name;
                // Runs once after the loop despite its indentation, because the foreach body is
                // only the preceding line.
                yield return Right.GetName(NameFormat.Simple);
        }
        
        
        /// <summary>
        /// Chooses a rendering from the Simple and Qualified flags of format, and passes any other
        /// flags on to the children unchanged.
        /// </summary>
        public override string GetName(NameFormat format)
        {
            // Without Simple, only Right is asked. If Qualified was requested, Simple is added, so
            // Qualified alone becomes Qualified|Simple for Right.
            if ((format & NameFormat.Simple) == 0) {
                return this.Right.GetName((format & NameFormat.Qualified) != 0 ? format | NameFormat.Simple : format);
            }
            // With both flags set, the text joins all three children. For example, Left rendering
            // emp, At text @ and Right rendering remote give emp@remote.
            if ((format & NameFormat.Qualified) != 0)
                return this.Left.GetName(format) + this.At.Text + this.Right.GetName(format);
            // Simple without Qualified returns only Right's name.
            return this.Right.GetName(format);
        }
        
        /// <summary>
        /// This is the constructor that verifies the members before calling the protected constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraAtDbLinkName (SqlName left, SqlPunctuator at, SqlName right)
            : this(MemberValidation(left, at, right) ? left : null,  at,  right, 0) {}
        
        /// <summary>
        /// Throws ArgumentNullException naming the first null member, checked in the order Left,
        /// At, Right. Otherwise it returns true, so the internal constructors can call it inside
        /// their this(...) argument list and still pass left through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName left, SqlPunctuator at, SqlName right)
        {
            var part = left == null ? "Left" 
 : at == null ? "At"
 : right == null ? "Right"
 : null;
            if (part != null) throw new ArgumentNullException(part, "OraAtDbLinkName must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// Protected constructor. Builds and initializes an OraAtDbLinkName instance.
        /// You should not normally use this constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAtDbLinkName(SqlName left, SqlPunctuator at, SqlName right, int __filler) : base(0)
        {
            // Stores the members without checking them; callers that need the null check go
            // through the internal constructor, which validates first.
            var unused = InitToken;
            
            this.Left = left;
            this.At = at;
            this.Right = right;
        }
        
        /// <summary>
        /// This is the constructor that verifies the members before calling the protected constructor.
        /// </summary>
        /// <param name="locationInfo">The source code location.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraAtDbLinkName (SqlName left, SqlPunctuator at, SqlName right, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, at, right) ? left : null,  at,  right) {}
        
        /// <summary>
        /// Protected constructor. Builds and initializes an OraAtDbLinkName instance.
        /// You should not normally use this constructor.
        /// </summary>
        /// <param name="locationInfo">The source code location.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAtDbLinkName(ref LocationInfo locationInfo, SqlName left, SqlPunctuator at, SqlName right) : base(ref locationInfo, false)
        {
            // Stores the members like the filler constructor, but the base receives the source
            // location with the error flag set to false.
            var unused = InitToken;
            
            this.Left = left;
            this.At = at;
            this.Right = right;
        }
        
        /// <summary>
        /// Protected constructor. This constructor is used to build nodes that represent error conditions.
        /// You should not normally use this constructor.
        /// </summary>
        /// <param name="locationInfo">The source code location.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAtDbLinkName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            // Leaves Left, At and Right null, while the base records the given error flag.
            var unused = InitToken;
            
        }


        /// <summary>
        /// Error-node constructor that NodeFactory calls with a sequence of plain atoms; all
        /// members stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraAtDbLinkName (Sequence<PlainAtom> text) : base(text)
        {
            var unused = InitToken;
        }

        /// <summary>
        /// Error-node constructor that NodeFactory calls; it passes isError true to the base and
        /// leaves all members null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraAtDbLinkName (ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            var unused = InitToken;
        }

        /// <summary>
        /// Built from a single PlainAtom through the base, so all members stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAtDbLinkName (PlainAtom node) : base(node)
        {
            var unused = InitToken;
        }

        /// <summary>
        /// The runtime runs this before the first instance is created or any static member is used.
        /// It copies OraLanguageServices.InitToken, so that type's static state is read before this
        /// node type is used.
        /// </summary>
        static OraAtDbLinkName()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        
        
        /// <summary>
        /// Numeric type identifier, the same OraConstants value that the Builder reports as TypeId.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.AtDbLinkName;
        
        
        // Returns the requested slot declared in this class level as <index>.
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index must be 0 to SlotCount-1, that is 0 to 2; index 3, for instance, throws
            // ArgumentException. This order is the child order seen by generic tree code.
            switch (index) {
                case 0: return slot.Fill(this.Left);
                case 1: return slot.Fill(this.At);
                case 2: return slot.Fill(this.Right);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        
        /// <summary>
        /// Created on the first read of Factory and reused from this static field afterwards.
        /// </summary>
        private static Factory<OraAtDbLinkName, Builder> factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraAtDbLinkName, Builder> Factory => factory 
            ?? (factory = new NodeFactory());

        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAtDbLinkName, Builder> 
        {
            
            /// <summary>
            /// Both error overloads use the error constructors, so the returned node has null Left,
            /// At and Right.
            /// </summary>
            protected override OraAtDbLinkName CreateErrorNode(ref LocationInfo location) 
                => new(ref location);

            protected override OraAtDbLinkName CreateErrorNode(Sequence<PlainAtom> text) 
                => new(text);

            /// <summary>
            /// A builder made here starts from the given node, taking its Left and Right.
            /// </summary>
            public override Builder CreateBuilder(OraAtDbLinkName node) 
                => new(node);
        }

        /// <summary>
        /// This method creates a copy of the current node, optionally substituting one or more members if they are specified.
        /// </summary>
        /// <param name="left">A substitute value for the member <see cref="Left" />.</param>
        /// <param name="right">A substitute value for the member <see cref="Right" />.</param>
        /// <param name="trackerTokenSource">An optional source for the copy tracker token.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraAtDbLinkName Copy(SqlName left = null, SqlName right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {

            // A null argument keeps the current member, so Copy cannot clear a member. At always
            // comes from this node.
            var copy = OraEmit.Instance.CreateAtDbLinkName(left ?? this.Left, this.At, right ?? this.Right);
            // Registers the new node as a copy of this one, using the optional token source,
            // before returning it.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        } // method Copy

        
        // This method prepares a new Compound with updated but not inserted components based on the passed ReplacerContext.
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Unlike Copy, this sends every child, At included, through the context, and it
            // returns a new node that is not yet inserted into a tree.
            return OraEmit.Instance.CreateAtDbLinkName(
                ctx.Apply<SqlName>(this.Left),
                 ctx.Apply<SqlPunctuator>(this.At),
                 ctx.Apply<SqlName>(this.Right)
            );
        }



        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAtDbLinkName>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes Left, At, Right in that order. CreateObject reads them back in the same
            /// order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(OraAtDbLinkName node, SerializerContext ctx)
            {
                
                ctx.Write(node.Left);
                ctx.Write(node.At);
                ctx.Write(node.Right);
            }

            protected override OraAtDbLinkName CreateObject(SerializerContext ctx)
            {

                // Uses the filler constructor, so the members are stored as read, without the null
                // check.
                return new OraAtDbLinkName((SqlName) ctx.Read(),
                    (SqlPunctuator) ctx.Read(),
                    (SqlName) ctx.Read()
                
                ,0);
            }
        }
        
        
        /// <summary>
        /// A builder for the OraAtDbLinkName node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraAtDbLinkName>
        {
            /// <summary>
            /// Only Left and Right are held here; the builder has no At member.
            /// </summary>
            private Member<SqlName> left;
            private Member<SqlName> right;            
            public Builder(OraAtDbLinkName origin = null) : base (origin)
            {
                // A builder without an origin starts with empty members; with an origin, Left and
                // Right are preloaded from it.
                if (origin == null) return;
                this.left.Value = origin.Left;
                this.right.Value = origin.Right;
            }

            public override int TypeId => OraConstants.AtDbLinkName;

            public SqlName Left
            {
                get { return this.left.Value; }
                // Rejects null at once instead of at build time.
                set { this.left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this); }
            }
            
            /// <summary>
            /// Returns a nested builder for Left, created through the given factory and bound to
            /// the left member.
            /// </summary>
            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.left);
            }
            
            /// <summary>
            /// Attaches an existing builder as the source of Left.
            /// </summary>
            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.left.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The proxy reaches the member through a ref-returning accessor, so it works on this
            /// builder's own field.
            /// </summary>
            public MemberProxy<SqlName> GetLeftSlot() => CreateMemberProxy(this, astNode => ref astNode.left);
            public SqlName Right
            {
                get { return this.right.Value; }
                set { this.right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this); }
            }
            
            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.right);
            }
            
            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.right.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlName> GetRightSlot() => CreateMemberProxy(this, astNode => ref astNode.right);
            
            protected override OraAtDbLinkName BuildImpl()
            {
                // With an origin, the result is Origin.Copy called with the current member values
                // and the copy tracker token.
                if (this.Origin != null)
                    return this.Origin.Copy(this.left.GetValue(), this.right.GetValue(), this.CopyTrackerToken);
                
                // Without an origin, the node is made through OraEmit.Instance from Left, Right
                // and the builder's comments. An ArgumentNullException from that call is rethrown
                // as the exception that GetMissingMemberException returns.
                try {
                    return OraEmit.Instance.AtDbLinkName (
                        left.GetValue(),
                        right.GetValue(),
 
                        this.Comments
                    );
                } catch (ArgumentNullException ex) {
                    throw GetMissingMemberException (ex);
                }
            }
        } // class Builder
    }
}
