#region Usings
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
#endregion
#pragma warning restore

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Represents an ORACLE <c>SizeClause</c> AST node.
    /// </summary>
    public class OraSizeClause : OraCompound
    {
        /// <summary>
        /// Gets the integer literal that represents the size value in bytes, kilobytes, megabytes, or gigabytes.
        /// </summary>
        /// <remarks>
        /// The type of this member is <see cref="Miberia.AnsiSql.AST.SqlLiteral"/>.
        /// </remarks>
        public readonly Miberia.AnsiSql.AST.SqlLiteral Integer;
    
        /// <summary>
        /// Gets the optional keyword that represents the size unit, such as 'G', 'M', 'K', or none.
        /// </summary>
        /// <remarks>
        /// The type of this member is <see cref="Option{OraSizeClauseKeyword}"/>.
        /// </remarks>
        public readonly Zenletia.Common.AST.Option<OraSizeClauseKeyword> Keyword;

        /// <summary>
        /// Name under which this node type is known; it is separate from AstType.
        /// </summary>
        public const string NodeName = "SizeClause";

        /// <summary>
        /// Serializer key for this node type. Changing it breaks reading of data already written.
        /// </summary>
        private const long uniqueKey = 639276723778370162L;
    
    #region AST Constructors

        
    #region No Location Constructors

        /// <summary>
        /// Constructs an instance of type <see cref="OraSizeClause"/>.
        /// </summary>
        /// <param name="integer">The <see cref="Miberia.AnsiSql.AST.SqlLiteral"/> instance that represents the size value in bytes, kilobytes, megabytes, or gigabytes.</param>
        /// <param name="keyword">The <see cref="Option{OraSizeClauseKeyword}"/> instance that represents the optional keyword for size unit, such as 'K', 'M', or 'G'.</param>
        
        [ExcludeFromCodeCoverage]
        internal OraSizeClause(Miberia.AnsiSql.AST.SqlLiteral integer, Zenletia.Common.AST.Option<OraSizeClauseKeyword> keyword)
            : this(MemberValidation(integer) ? integer : null, keyword, 0)
        { }

        /// <summary>
        /// Only Integer is checked, because Keyword is an Option and may hold no value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlLiteral integer)
        {
            string propInteger = integer is null ? "Integer" : null;
            
            if (propInteger != null)
            {
                throw new System.ArgumentNullException(propInteger,
                    "OraSizeClause must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused int only selects this overload. Integer is not validated here, and the
        /// serializer uses this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSizeClause(Miberia.AnsiSql.AST.SqlLiteral integer, Zenletia.Common.AST.Option<OraSizeClauseKeyword> keyword, int __filler)
            : base(0)
        {
            Integer = integer;
            this.Keyword = keyword;
        }
        #endregion
        #region With Location Constructors

        /// <summary>
        /// Constructs an instance of type <see cref="OraSizeClause"/>.
        /// </summary>
        /// <param name="integer">The <see cref="Miberia.AnsiSql.AST.SqlLiteral"/> instance that represents the size value in bytes, kilobytes, megabytes, or gigabytes.</param>
        /// <param name="keyword">The <see cref="Option{OraSizeClauseKeyword}"/> instance that represents the optional keyword for size unit, such as 'K', 'M', or 'G'.</param>
        /// <param name="locationInfo">Information relative to the location of
        /// the node in a source code document.</param>
        [ExcludeFromCodeCoverage]
        internal OraSizeClause(Miberia.AnsiSql.AST.SqlLiteral integer, Zenletia.Common.AST.Option<OraSizeClauseKeyword> keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(integer) ? integer : null, keyword)
        { }

        /// <summary>
        /// The swapped parameter order makes this the unvalidated overload for derived types.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSizeClause(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlLiteral integer, Zenletia.Common.AST.Option<OraSizeClauseKeyword> keyword)
            : base(ref locationInfo, false)
        {
            Integer = integer;
            this.Keyword = keyword;
        }

        [ExcludeFromCodeCoverage]
        protected OraSizeClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }
        #endregion
        #region Error Constructors

        /// <summary>
        /// Error node made from unparsed text; both members keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraSizeClause (Sequence<PlainAtom> text)
            : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal OraSizeClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }
        #endregion
    
        [ExcludeFromCodeCoverage]
        protected OraSizeClause(PlainAtom node)
            : base(node)
        { }
    #endregion
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get {
            return OraConstants.SizeClause;
        }}
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Integer);
            }
            else if (index == 1)
            {
                // The Option fills the slot itself, so an absent unit still takes up slot 1.
                return this.Keyword.Fill(ref slot);
            }
            
            throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        { 
              // Always 2, even when there is no unit, because the Option fills slot 1 in either
              // case.
              get { return 2; }
        }
        
        #region Factory

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraSizeClause, OraSizeClause.Builder>
        {
            protected override OraSizeClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraSizeClause(ref location);
            }

            protected override OraSizeClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraSizeClause(text);
            }

            public override OraSizeClause.Builder CreateBuilder(OraSizeClause node)
            {
                return new OraSizeClause.Builder(node);
            }
        }
        private static NodeFactory factory;
        /// <summary>
        /// Gets a <see cref="Factory"/> to <see cref="OraSizeClause">OraSizeClause</see> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraSizeClause, OraSizeClause.Builder> Factory
        {
            // Lazy creation without a lock. The last factory written wins if first calls race.
            get { return factory ?? (factory = new OraSizeClause.NodeFactory()); }
        }
        #endregion
        #region Duplication
        /// <summary>
        /// Gets a newly created <see cref="OraSizeClause"/> whose values match those of this node, but with
        ///  the possibility of being updated in different ways.
        /// </summary>
        /// <param name="integer">A non-null <see cref="Miberia.AnsiSql.AST.SqlLiteral"/>. If unspecified, this tree's <see cref="Integer">Integer</see> will be used.</param>
        /// <param name="keyword">A <see cref="SizeClauseKeyword"/> or null. If unspecified, this copy's Keyword will be equal to the current tree's Keyword.</param>
        /// <param name="trackerTokenSource">A optional token source for dynamic copy tracking.</param> <returns>A newly created <see cref="OraSizeClause"/>.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="integer"/> is <c>null</c>.</exception>
        [ExcludeFromCodeCoverage]
        public OraSizeClause Copy(Miberia.AnsiSql.AST.SqlLiteral integer = null, SizeClauseKeyword? keyword = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null keyword keeps the current Option, so Copy cannot remove a unit that is
            // already there. For example, Copy(keyword: null) on "10M" stays "10M".
            OraSizeClause result =OraEmit.Instance.CreateSizeClause(
                (integer is null ? this.Integer : integer),
                (keyword != null ? (Zenletia.Common.AST.Option<OraSizeClauseKeyword>)((OraSizeClauseKeyword) keyword.Value) : this.Keyword)
            );
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion
        #region Context Persistence
    
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        new internal class Serializer : CompoundSerializer<OraSizeClause>
        {
            public override long Key { get { return uniqueKey; } }
            
            protected override void WriteChildren(OraSizeClause node, SerializerContext ctx)
            {
                // The order is Integer and then the Keyword Option, and CreateObject reads them
                // back in that order.
                ctx.Write(node.Integer);
                // The Option serializes itself, so an absent unit is also recorded.
                node.Keyword.Serialize(ctx);
            }
                
            protected override OraSizeClause CreateObject(SerializerContext ctx)
            {
                return new OraSizeClause((Miberia.AnsiSql.AST.SqlLiteral) ctx.Read(), Zenletia.Common.AST.Option<OraSizeClauseKeyword>.Read(ctx), 0);
            }
        }
        #endregion
        
        #region Tree Replacement

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Both members go through the replacer, the Option included.
            return OraEmit.Instance.CreateSizeClause(ctx.Apply(this.Integer), ctx.Apply(this.Keyword));
        }
        #endregion
        #region Builder
        /// <summary>
        /// Enables the creation of modified <see cref="OraSizeClause"/> instances via the <see cref="OraSizeClause.Builder.Build()"/> method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraSizeClause>
        {
            private Miberia.AnsiSql.AST.SqlLiteral integer;
            /// <summary>
            /// A nullable enum rather than a node. Null means no unit for a new build, and "keep
            /// the origin's unit" when there is an origin.
            /// </summary>
            private SizeClauseKeyword? keyword;
            
            /// <summary>
            /// Creates a new <see cref="OraSizeClause.Builder"/> instance.
            /// </summary>
            /// <param name="origin">The node for which a builder must be created. If the argument is omited (or is <c>null</c>), then a new empty instance is created.</param>
            public Builder(OraSizeClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    integer = origin.Integer;
                    if (origin.Keyword.HasValue)
                    {
                        // Stores only the keyword's Kind, cast to the enum. Anything else about
                        // the origin keyword is not carried into Build.
                        keyword = (SizeClauseKeyword) origin.Keyword.Value.Kind; 
                    }
                }
            }
            
            #region Properties
            /// <summary>
            /// Gets the Id that helps identify the type of the node to build.
            /// </summary>
            public override int TypeId { get { return OraConstants.SizeClause; } }
                
            /// <summary>
            /// Gets or sets the value of the <see cref="OraSizeClause.Integer">Integer</see> member to be used when constructing the resulting instance.
            /// </summary>
            /// <remarks>The builders's <see cref="OraSizeClause.Builder.Integer">Integer</see> property must be non-null when <see cref="OraSizeClause.Builder.Build()"/> is called.</remarks>
            public Miberia.AnsiSql.AST.SqlLiteral Integer
            {
                get { return integer; }
                set 
                {
                    // Null is rejected only without an origin. With an origin, null keeps the
                    // origin's Integer.
                    if (Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException("value", "Integer value can't be null.");
                    }
                    integer = value;
                    SetModified();
                }
            }
                
            /// <summary>
            /// Gets or sets the value of the <see cref="OraSizeClause.Keyword">Keyword</see> member to be used when constructing the resulting instance.
            /// </summary>
            public SizeClauseKeyword? Keyword
            {
                get { return keyword; }
                // There is no null check, because the unit is optional.
                set
                {
                    keyword = value;
                    SetModified(); 
                }
            }
                
            #endregion

            protected override OraSizeClause BuildImpl()
            {
                if (Origin != null)
                {
                    // A null keyword here leaves the origin's unit unchanged, so a builder made
                    // from an origin cannot clear the unit.
                    return Origin.Copy(integer, keyword, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Unlike the Copy path, this one passes the builder's Comments to the
                        // emitter.
                        return OraEmit.Instance.SizeClause(
                            integer,
                            keyword,
                            Comments
                        );
                    }
                    catch (ArgumentNullException x)
                    {
                        // A missing Integer is reported through the builder's missing-member
                        // exception.
                        throw GetMissingMemberException(x);
                    }
                }
            }
        }
        #endregion
    }
}
