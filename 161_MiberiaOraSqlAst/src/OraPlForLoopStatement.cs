/*
 * Defines the syntax-tree node for a PL/SQL FOR loop, which holds three children in a fixed order:
 * the FOR keyword, the iterator and the loop body. Public construction runs a null check on the
 * children before storing them, while the error-node constructors build nodes with no children.
 * GetSlot, Replace, the Serializer and Copy all walk the children in the order keyword, iterator,
 * body. The nested Builder changes the iterator and body, and either copies an origin node or
 * creates a new one through OraEmit. The node tells scope analysis that only its body opens a
 * loop-body scope.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using GrammarElementAttribute = Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute;
using CategoryAttribute = Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute;

namespace Miberia.Ora.Sql.Ast
{
    [Category("Statement", true, false), GrammarElement("FOR LOOP", true, false)]
    public class OraPlForLoopStatement : SqlStat, ISqlLoopStatement, IScopeDefining
    {
        public readonly SqlKeyword For;
        public readonly OraPlIterator Iterator;
        public readonly SqlBaseLoopBody BasicLoop;
        public const string NodeName = "PlForLoopStatement";

        /// <summary>
        /// Reports a LOOP_BODY scope owned by this node only when the child is the very same object
        /// as BasicLoop, compared by reference. For the keyword or the iterator it returns null, so
        /// no scope opens there.
        /// </summary>
        public (CoverageKind, ICompound)? GetScope(ICompound childBelow)
        {
            if (!ReferenceEquals(childBelow, BasicLoop))
                return null;
            return (CoverageKind.LOOP_BODY, this);
        }

        [ExcludeFromCodeCoverage]
        internal OraPlForLoopStatement(SqlKeyword @for, OraPlIterator iterator, SqlBaseLoopBody basicLoop)
            : this(MemberValidation(@for, iterator, basicLoop) ? @for : null!, iterator, basicLoop, 0)
        {
        }
        
        /// <summary>
        /// Throws for the first null member in the order For, Iterator, BasicLoop. For example, a
        /// call with a keyword but a null iterator and a null body names only "Iterator".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @for, OraPlIterator iterator, SqlBaseLoopBody basicLoop)
        {
            string? propertyName = null;
            if (@for == null) propertyName = nameof(For);
            else if (iterator == null) propertyName = nameof(Iterator);
            else if (basicLoop == null) propertyName = nameof(BasicLoop);
        
            if (propertyName != null)
                throw new ArgumentNullException(propertyName, $"{nameof(OraPlForLoopStatement)} must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// Stores the children without any null check, and the unused int only tells this overload
        /// apart from the internal one. The Serializer builds nodes through this constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlForLoopStatement(SqlKeyword @for, OraPlIterator iterator, SqlBaseLoopBody basicLoop, int __filler)
            : base(0)
        #pragma warning disable CS0162 // Unreachable code detected.
        {
            // Reads the static token that the static constructor sets from
            // OraLanguageServices.InitToken before any instance is built.
            _ = InitToken;
            For = @for;
            Iterator = iterator;
            BasicLoop = basicLoop;
        #pragma warning restore CS0162 // Unreachable code detected.
        }

        /// <summary>
        /// Same null check as the other internal constructor, but this one also records source
        /// location data by passing locationInfo on to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlForLoopStatement(SqlKeyword @for, OraPlIterator iterator, SqlBaseLoopBody basicLoop, 
            ref LocationInfo locationInfo)
            : this(ref locationInfo, 
                MemberValidation(@for, iterator, basicLoop) ? @for : null!, iterator, basicLoop)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraPlForLoopStatement(ref LocationInfo locationInfo, SqlKeyword @for, OraPlIterator iterator, SqlBaseLoopBody basicLoop)
            : base(ref locationInfo, false)
        #pragma warning disable CS0162 // Unreachable code detected.
        {
            _ = InitToken;
            For = @for;
            Iterator = iterator;
            BasicLoop = basicLoop;
        #pragma warning restore CS0162 // Unreachable code detected.
        }
        
        /// <summary>
        /// Builds a node with no children, and the base receives isError as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlForLoopStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        #pragma warning disable CS0162 // Unreachable code detected.
        {
            _ = InitToken;
        #pragma warning restore CS0162 // Unreachable code detected.
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OraPlForLoopStatement(Sequence<PlainAtom> text)
            : base(text)
        #pragma warning disable CS0162 // Unreachable code detected.
        {
            _ = InitToken;
        #pragma warning restore CS0162 // Unreachable code detected.
        }
        
        /// <summary>
        /// Error-node constructor used by NodeFactory: it passes true for isError and leaves all
        /// three children unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlForLoopStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        #pragma warning disable CS0162 // Unreachable code detected.
        {
            _ = InitToken;
        #pragma warning restore CS0162 // Unreachable code detected.
        }
        
        [ExcludeFromCodeCoverage]
        protected OraPlForLoopStatement(PlainAtom node) : base(node)
        #pragma warning disable CS0162 // Unreachable code detected.
        {
            _ = InitToken;
        #pragma warning restore CS0162 // Unreachable code detected.
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.PlForLoopStatement;

        /// <summary>
        /// Index 0 is the keyword, 1 the iterator and 2 the body, which matches SlotCount of 3. Any
        /// other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(For),
            1 => slot.Fill(Iterator),
            2 => slot.Fill(BasicLoop),
            _ => throw new ArgumentException("Index out of bounds")
        };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Creates the factory on first access and keeps it in the static field for reuse.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlForLoopStatement, Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// Always keeps the original For keyword. A null argument keeps the current child, so Copy
        /// cannot clear a member. TrackCopy then links the new instance to the tracker token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlForLoopStatement Copy(
            OraPlIterator? iterator = null, SqlBaseLoopBody? basicLoop = null,
            ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var copyInstance = OraEmit.Instance.CreatePlForLoopStatement(
                For, 
                iterator ?? Iterator, 
                basicLoop ?? BasicLoop
            );

            TrackCopy(copyInstance, trackerTokenSource);

            return copyInstance;
        }

        /// <summary>
        /// Passes each child through the replacer context in slot order and builds a new node from
        /// the results through OraEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePlForLoopStatement(
            ctx.Apply(For ), 
            ctx.Apply(Iterator ), 
            ctx.Apply(BasicLoop ));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        /// <summary>
        /// Gives the generic factory its node-specific hooks: two kinds of error node, built from a
        /// location or from raw text, and a Builder seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraPlForLoopStatement, Builder>
        {
            protected override OraPlForLoopStatement CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlForLoopStatement(ref location);
            }

            protected override OraPlForLoopStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlForLoopStatement(text);
            }

            public override Builder CreateBuilder(OraPlForLoopStatement node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlForLoopStatement>
        {
            public override long Key  => uniqueKey;

            /// <summary>
            /// Writes the children in slot order, and CreateObject must read them back in this same
            /// order.
            /// </summary>
            protected override void WriteChildren(OraPlForLoopStatement node, SerializerContext ctx)
            {
                ctx.Write(node.For);
                ctx.Write(node.Iterator);
                ctx.Write(node.BasicLoop);
            }

            /// <summary>
            /// Uses the filler constructor, so children read from the stream are stored without the
            /// null check that the internal constructors apply.
            /// </summary>
            protected override OraPlForLoopStatement CreateObject(SerializerContext ctx)
            {
                return new OraPlForLoopStatement
                (
                   (SqlKeyword)ctx.Read()!, 
                   (OraPlIterator)ctx.Read()!, 
                   (SqlBaseLoopBody)ctx.Read()!, 
                   0
                );
            }
        }

        /// <summary>
        /// Holds only the iterator and the body. The builder has no For member, so the keyword
        /// comes from Origin on the copy path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlForLoopStatement>
        {
            Member<OraPlIterator> iterator;
            Member<SqlBaseLoopBody> basicLoop;
            
            /// <summary>
            /// With an origin, the builder starts with that node's iterator and body, and BuildImpl
            /// will later copy the origin rather than emit a new node.
            /// </summary>
            public Builder (OraPlForLoopStatement? origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    iterator.Value = origin.Iterator;
                    basicLoop.Value = origin.BasicLoop;
                }
            }

            public override int TypeId => OraConstants.PlForLoopStatement;

            public OraPlIterator Iterator
            {
                get => iterator.Value!;
                // Rejects null at once, so a member can only be left unset and never set to null.
                set => iterator.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Iterator)} value can't be null."), this);
            }

            /// <summary>
            /// Returns a nested builder for the iterator made by the given factory, kept in the
            /// iterator member through the ref.
            /// </summary>
            public TBuilder GetIteratorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraPlIterator
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref iterator);
            }
    
            public OraPlIterator.Builder GetIteratorBuilder() => 
                GetIteratorBuilder<OraPlIterator, OraPlIterator.Builder>(OraPlIterator.Factory);
    
            public void SetIteratorBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: OraPlIterator
            {
                iterator.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Hands back a proxy that reaches the iterator member by a ref accessor. The lambda is
            /// static, so it captures nothing and receives the builder as its argument.
            /// </summary>
            public MemberProxy<OraPlIterator> GetIteratorSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, OraPlIterator>(this, 
                    static builder => ref builder.iterator
                );
            }

            public SqlBaseLoopBody BasicLoop
            {
                get => basicLoop.Value!;
                set => basicLoop.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(BasicLoop)} value can't be null."), this);
            }

            public TBuilder GetBasicLoopBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlBaseLoopBody
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Works like GetIteratorBuilder but for the loop body member.
                return GetBuilder(factory, ref basicLoop);
            }

            public void SetBasicLoopBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: SqlBaseLoopBody
            {
                basicLoop.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlBaseLoopBody> GetBasicLoopSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlBaseLoopBody>(this, 
                    static builder => ref builder.basicLoop
                );
            }

            /// <summary>
            /// With an origin, this path goes through Copy, which keeps the keyword and replaces
            /// only the members that yield a non-null value. Without an origin, the keyword is not
            /// passed in, and only the iterator, the body and the collected comments go to OraEmit.
            /// </summary>
            protected override OraPlForLoopStatement BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(iterator.GetValue(), basicLoop.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return OraEmit.Instance.PlForLoopStatement(
                        iterator.GetValue(), 
                        basicLoop.GetValue(), 
                        Comments
                    );
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        
        /// <summary>
        /// Set once by the static constructor and read by every instance constructor.
        /// </summary>
        private static readonly Nil InitToken;
        static OraPlForLoopStatement() => InitToken = OraLanguageServices.InitToken;
        static NodeFactory? factory;
        /// <summary>
        /// Returned by Serializer.Key as the key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723780397020;
    }
}
