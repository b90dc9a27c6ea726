/*
 * Builds an immutable syntax-tree node for a time-zone setting statement with four required
 * children: three keywords stored as Set, Time and Zone, and a time-zone value. The validating
 * constructors reject null children before the storing constructors assign them, and the error
 * constructors leave all four null. GetSlot, SlotCount and the serializer share the same child
 * order. Copy and the nested Builder can change only TimeZoneValue. The three keywords always come
 * from the node being copied.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Provides access to the services and information for the 'SetTimeZone' element.
    /// This class also allows access to other services for the element.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
    public class TdSetTimeZone : SqlStat, IT12DataAst
    {
        #region Class members

        /// <summary>
        /// The four children are assigned only by constructors. Their order here is the slot order
        /// 0–3 used by GetSlot and by the serializer.
        /// </summary>
        public readonly SqlKeyword Set;
        public readonly SqlKeyword Time;
        public readonly SqlKeyword Zone;
        public readonly TdSetTimeZoneValue TimeZoneValue;

        public const string NodeName = "SetTimeZone";
        /// <summary>
        /// Set by the static constructor from TdLanguageServices.InitToken. Each instance
        /// constructor reads it and discards the value.
        /// </summary>
        private static readonly Nil InitToken;

        #endregion

        #region Class Constructor
        
        /// <summary>
        /// Validation is evaluated while building the arguments of the chained call, so a null
        /// child throws before the base constructor runs. Because MemberValidation never returns
        /// false, set is always forwarded unchanged.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        [ExcludeFromCodeCoverage]
        internal TdSetTimeZone(
              SqlKeyword set, SqlKeyword time, SqlKeyword zone, TdSetTimeZoneValue timeZoneValue
            )
            : this(
                MemberValidation(set, time, zone, timeZoneValue) ? set : null,
                time, zone, timeZoneValue, 0
            ) {
        }

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword set, SqlKeyword time, SqlKeyword zone, TdSetTimeZoneValue timeZoneValue) {
            // Reports only the first null in the order Set, Time, Zone, TimeZoneValue. For
            // example, if zone and timeZoneValue are both null, the parameter name is "Zone".
            var argName =
                set is null ? "Set" :
                time is null ? "Time" :
                zone is null ? "Zone" :
                timeZoneValue is null ? "TimeZoneValue" :
                default(string);
            if (!(argName is null)) {
                throw new ArgumentNullException(argName, "TdSetTimeZone must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns the members without validation. It is reached from the validating constructor
        /// and from Serializer.CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSetTimeZone(
              SqlKeyword set, SqlKeyword time, SqlKeyword zone, TdSetTimeZoneValue timeZoneValue, int __filler
            ) : base(0) {
            _ = InitToken;
            Set = set;
            Time = time;
            Zone = zone;
            TimeZoneValue = timeZoneValue;
        }

        /// <summary>
        /// This is the location-carrying form of the validating constructor. It ends in a base call
        /// with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdSetTimeZone(SqlKeyword set, SqlKeyword time, SqlKeyword zone, TdSetTimeZoneValue timeZoneValue, ref LocationInfo locationInfo) : this(
            ref locationInfo, 
            MemberValidation(set, time, zone, timeZoneValue) ? set : null, time, zone, timeZoneValue) {}

        [ExcludeFromCodeCoverage]
        protected TdSetTimeZone(ref LocationInfo locationInfo, SqlKeyword set, SqlKeyword time, SqlKeyword zone, TdSetTimeZoneValue timeZoneValue) : base(ref locationInfo,
            false) {
            _ = InitToken;
            Set = set;
            Time = time;
            Zone = zone;
            TimeZoneValue = timeZoneValue;
        }
        /// <summary>
        /// Sets no members, so all four children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSetTimeZone(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
            _ = InitToken;
        }
        
        /// <summary>
        /// NodeFactory uses this for error nodes built from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        protected internal TdSetTimeZone(Sequence<PlainAtom> text) : base(text) {
            _ = InitToken;
        }
          
        /// <summary>
        /// Always marks the node as an error. NodeFactory uses it when only a location is known.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdSetTimeZone(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        protected TdSetTimeZone(PlainAtom node) : base(node) {
            _ = InitToken;
        }

        #endregion

        #region ILangNode properties

        /// <summary>
        /// Returns the same constant as Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        protected override int AstType { 
            get { 
                return TdConstants.SetTimeZone;
            }
        }

        #endregion

        #region Compound members implementation

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        protected override int GetSlot(int index, ref Slot slot) {
            // Valid indices are 0–3, matching SlotCount. Any other index throws ArgumentException.
            switch (index) {
                case 0: return slot.Fill(Set);
                case 1: return slot.Fill(Time);
                case 2: return slot.Fill(Zone);
                case 3: return slot.Fill(TimeZoneValue);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        protected override int SlotCount {
            get {
                return 4;
            }
        }

        #endregion

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        [ExcludeFromCodeCoverage]
        public static Factory<TdSetTimeZone, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        #region Copy methods
        /// <summary>
        /// Null keeps the current value, so Copy() with no arguments rebuilds an equivalent node
        /// from all four existing children. TrackCopy records the link between this node and the
        /// copy.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        [ExcludeFromCodeCoverage]
        public TdSetTimeZone Copy(TdSetTimeZoneValue timeZoneValue = null, ICopyTrackerTokenSource trackerTokenSource = null)  {
            var res = TdEmit.Instance.CreateSetTimeZone(Set, Time, Zone, timeZoneValue ?? TimeZoneValue);
            TrackCopy(res, trackerTokenSource);
            return res;
        }
        #endregion

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        protected override Compound Replace(ReplacerContext ctx) {
            // Runs the replacer over every child, the keywords included, and builds a new node
            // from the results.
            return TdEmit.Instance.CreateSetTimeZone(
                  ctx.Apply(Set)
                , ctx.Apply(Time)
                , ctx.Apply(Zone)
                , ctx.Apply(TimeZoneValue)
            );
        }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        public override LanguageServices Services {
            get { return TdLanguageServices.Instance; }
        }

        static TdSetTimeZone() {
            InitToken = TdLanguageServices.InitToken;
        }
        
        /// <summary>
        /// Registered for MEF as an ISerializerDelegate. Its Key is uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        internal class Serializer : CompoundSerializer<TdSetTimeZone> {
            public Serializer() { }

            public override long Key {
                get {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Children must be written in the order CreateObject reads and casts them.
            /// </summary>
            protected override void WriteChildren(TdSetTimeZone node, SerializerContext ctx) {
                ctx.Write(node.Set);
                ctx.Write(node.Time);
                ctx.Write(node.Zone);
                ctx.Write(node.TimeZoneValue);
            }

            protected override TdSetTimeZone CreateObject(SerializerContext ctx) {
                // Passes 0 to reach the storing constructor, so no null check is made on
                // deserialized children.
                return new TdSetTimeZone(
              (SqlKeyword)ctx.Read()
            , (SqlKeyword)ctx.Read()
            , (SqlKeyword)ctx.Read()
            , (TdSetTimeZoneValue)ctx.Read()
            , 0
            );
            }
        }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        private class NodeFactory : Factory<TdSetTimeZone, TdSetTimeZone.Builder> {
            /// <summary>
            /// Creates a node whose isError flag is true.
            /// </summary>
            protected override TdSetTimeZone CreateErrorNode(ref LocationInfo location) {
                return new TdSetTimeZone( ref location);
            }
            protected override TdSetTimeZone CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdSetTimeZone(text);
            }

            public override TdSetTimeZone.Builder CreateBuilder(TdSetTimeZone node) {
                return new TdSetTimeZone.Builder(node);
            }
        }

        #region Builder
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
        public class Builder : CompoundBuilder<TdSetTimeZone> {
            /// <summary>
            /// Only TimeZoneValue is copied from a non-null origin. A null origin leaves the member
            /// empty.
            /// </summary>
            public Builder(TdSetTimeZone origin = null) : base(origin) {
                if (!(origin is {})) {
                    return;
                }
                timeZoneValue.Value = origin.TimeZoneValue;
                
            }
            public override int TypeId { get { return TdConstants.SetTimeZone; } }

            Member<TdSetTimeZoneValue> timeZoneValue;
            public TdSetTimeZoneValue TimeZoneValue {
                get {
                    return timeZoneValue.Value;
                }
                set {
                    // Rejects null with ArgumentNullException before the value reaches SetValue.
                    timeZoneValue.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TimeZoneValue value can't be null."), this);
                }
            }
            
            public TBuilder GetTimeZoneValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: TdSetTimeZoneValue where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                // The member is passed by ref so the base GetBuilder can update this builder's own
                // field.
                return ((IBaseBuilder)this).GetBuilder(factory, ref timeZoneValue);
            }

            public void SetTimeZoneValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdSetTimeZoneValue {
                timeZoneValue.SetBuilder(builder, this);
            }
            public MemberProxy<TdSetTimeZoneValue> GetTimeZoneValueSlot() {
                // The accessor returns a ref to the field, so the proxy works on this builder's
                // member directly.
                return CreateMemberProxy<Builder, TdSetTimeZoneValue>(this, new MemberAccessor<TdSetTimeZoneValue, Builder>((Builder b) => ref b.timeZoneValue));
            }
            #region LangNodeCopierBuilder members
            [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.NotSupportedException")]
            protected override TdSetTimeZone BuildImpl() {
                // When there is an origin, Copy is used, and an empty member means the origin's
                // TimeZoneValue is kept.
                if (Origin is object) {
                    return Origin.Copy(
                        timeZoneValue.GetValue(),
                        CopyTrackerToken
                    );
                }
                // When there is no origin, TdEmit receives the value and Comments. A missing
                // member surfaces as an ArgumentNullException, which is converted by
                // GetMissingMemberException.
                try {
                    return TdEmit.Instance.SetTimeZone(
                        timeZoneValue.GetValue(),
                        Comments
                    );
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
            #endregion
        }
        #endregion Builder
        #region Support for transformation framework
        #endregion
        
        /// <summary>
        /// This is the serializer key. It differs from the key in the other node class.
        /// </summary>
        const long uniqueKey = 639276723623891971L;
    }
}
