/*
 * Models the prefix of a qualified object name: a database identifier, a required dot operator and
 * an optional second dot. Construction from parts goes through MemberValidation, which throws for
 * a null DBName or Point before the fields are stored. Slot access, Copy and Replace all walk the
 * members in the same order: DBName, Point, Point2. The Builder records a new identifier and
 * whether the second dot is present. It then copies an origin node or emits a fresh node through
 * TdsEmit. The Serializer writes the three members and reads them back in that order.
 */
namespace Miberia.T12Data.Script.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    
    
    /// <summary>
    ///Prefixed portion of an object/database name in a statement
    ///@T{http://msdn.microsoft.com/en-us/library/aa258255(v=sql.80).aspx}
    /// DBNameDot:
    ///    [ DBName Tds_Dot ] [ Tds_Dot ]
    ///
    /// </summary>
    public class TdsDBNameDot : TdsCompound
    {
        /// <summary>
        /// (option) [DBName] member.
        /// </summary>
        public readonly TdsIdent DBName;
        
        /// <summary>
        /// [Point] member.
        /// </summary>
        public readonly TdsOperator Point;
        
        /// <summary>
        /// (option) [Point2] member.
        /// </summary>
        public readonly Option<TdsOperator> Point2;
        
        /// <summary>
        /// The node name, when inlined in a node block.
        /// </summary>
        public const string NodeName = "DBNameDot";
        
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723739088158L;
        
        /// <summary>
        /// MemberValidation runs inside the chained call, so the null checks happen before any base
        /// construction. The ternary always yields dBName, because the validation either returns
        /// true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsDBNameDot(TdsIdent dBName, TdsOperator point, Option<TdsOperator> point2) : 
                this(MemberValidation(dBName, point) ? dBName : default(TdsIdent), point, point2, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsIdent dBName, TdsOperator point)
        {
            // DBName is checked first, so when both members are null the exception names DBName.
            // Point2 is not checked, because an empty Option is a valid state.
            if ((dBName == null))
            {
                throw new System.ArgumentNullException("DBName", "TdsDBNameDot must not contain null members.");
            }
            if ((point == null))
            {
                throw new System.ArgumentNullException("Point", "TdsDBNameDot must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The int parameter only gives this constructor a different signature from the validating
        /// one. Serializer.CreateObject calls it directly, so no null check runs when a node is
        /// read back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsDBNameDot(TdsIdent dBName, TdsOperator point, Option<TdsOperator> point2, int __filler) : 
                base(default(int))
        {
            this.DBName = dBName;
            this.Point = point;
            this.Point2 = point2;
        }
        
        /// <summary>
        /// Same validation as the constructor without a location, but it also passes the source
        /// location to the base with isError set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsDBNameDot(TdsIdent dBName, TdsOperator point, Option<TdsOperator> point2, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(dBName, point) ? dBName : default(TdsIdent), point, point2)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsDBNameDot(ref LocationInfo locationInfo, TdsIdent dBName, TdsOperator point, Option<TdsOperator> point2) : 
                base(ref locationInfo, false)
        {
            this.DBName = dBName;
            this.Point = point;
            this.Point2 = point2;
        }
        
        /// <summary>
        /// Leaves all three members unassigned, for nodes built in an error state.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsDBNameDot(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Builds an error node from raw text; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsDBNameDot(Sequence<PlainAtom> text) : 
                base(text)
        {
        }

        /// <summary>
        /// Passes isError as true, so this node records only a location and no members; NodeFactory
        /// uses it for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsDBNameDot(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsDBNameDot(PlainAtom node) : 
                base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdsConstants.DBNameDot;
            }
        }

        /// <summary>
        /// Index 0 is DBName, 1 is Point and 2 is Point2, in source order. The index range must
        /// stay in step with SlotCount. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(DBName);
                case 1:
                    return slot.Fill(Point);
                case 2:
                    return Point2.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        
        /// <summary>
        /// Each call returns the same NodeFactory instance, which creates error nodes and builders
        /// for this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsDBNameDot, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// A null dBName keeps the current identifier. point2 has three states: null keeps the
        /// existing Point2, true adds a new Operator.Point and false drops the second dot. Point is
        /// always reused. For example, Copy(point2: false) on "db.." keeps DBName and Point and
        /// leaves Point2 empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsDBNameDot Copy(TdsIdent dBName = null, bool? point2 = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdsEmit.Instance.CreateDBNameDot(
                dBName == null ? DBName : dBName, 
                Point, 
                point2.HasValue ? point2.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : Option.Empty : Point2);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Runs the replacer context over each member, then emits a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateDBNameDot(ctx.Apply(DBName), ctx.Apply(this.Point), ctx.Apply(this.Point2));
        }
        
        /// <summary>
        /// Supplies error nodes, from a location or from text, and builders for existing nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsDBNameDot, Builder>
        {
            protected override TdsDBNameDot CreateErrorNode(ref LocationInfo location)
            {
                return new TdsDBNameDot(ref location);
            }
            
            protected override TdsDBNameDot CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsDBNameDot(text);
            }
            
            public override Builder CreateBuilder(TdsDBNameDot node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Abstract Semantic Tree node serializer
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsDBNameDot>
        {
            public sealed override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// The write order must match the read order in CreateObject, or the members would be
            /// restored into the wrong fields.
            /// </summary>
            protected sealed override void WriteChildren(TdsDBNameDot node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.DBName);
                ctx.Write(node.Point);
                node.Point2.Serialize(ctx);
            }
            
            protected sealed override TdsDBNameDot CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads DBName, Point, then Point2, and bypasses MemberValidation through the
                // filler constructor.
                return new TdsDBNameDot(((TdsIdent)(ctx.Read())), ((TdsOperator)(ctx.Read())), Option<TdsOperator>.Read(ctx), default(int));
            }
        }

        /// <summary>
        /// Fluent builder interface for <see cref="TdsDBNameDot"/> nodes that allows you to construct
        /// a new node or to make transformations over an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsDBNameDot>
        {
            /// <summary>
            /// The Point operator has no builder field; Copy always reuses the origin's Point.
            /// </summary>
            private TdsIdent dBName;
            
            /// <summary>
            /// Null means no change was requested. With an origin, Copy then keeps the existing
            /// Point2.
            /// </summary>
            private bool? point2;
            
            /// <summary>
            /// Only DBName is copied from the origin. point2 becomes true when the origin has a
            /// second dot and otherwise stays null.
            /// </summary>
            public Builder(TdsDBNameDot origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.dBName = origin.DBName;
                    if (origin.Point2.HasValue)
                    {
                        // Inside this branch HasValue is already true, so this always assigns
                        // true.
                        this.point2 = (origin.Point2.HasValue ? true : default(bool?));
                    }
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdsConstants.DBNameDot;
                }
            }
            
            public TdsIdent DBName
            {
                get
                {
                    return this.dBName;
                }
                set
                {
                    // A null value is accepted only when an origin exists, because Copy then
                    // treats null as "keep the origin's identifier".
                    if (((this.Origin == null) 
                                && (value == null)))
                    {
                        throw new ArgumentNullException(nameof(value), "DBName value can't be null.");
                    }
                    this.dBName = value;
                    this.SetModified();
                }
            }

            public bool? Point2
            {
                get
                {
                    return this.point2;
                }
                set
                {
                    this.point2 = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, this delegates to Copy with the pending changes and the copy tracker
            /// token. Otherwise it emits a new node from dBName, point2 and the builder's comments.
            /// Any ArgumentNullException raised there is turned into a missing-member exception.
            /// </summary>
            protected override TdsDBNameDot BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.dBName, this.point2, this.CopyTrackerToken);
                }
                try
                {
                    return TdsEmit.Instance.DBNameDot(this.dBName, this.point2, this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
