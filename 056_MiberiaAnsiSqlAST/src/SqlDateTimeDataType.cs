/*
 * Defines three immutable SQL syntax-tree nodes for date and time types: a node holding the
 * DATETIME keyword, a node pairing an expression with a time-zone part, and a data-type node that
 * wraps any date/time form. Each class follows the same pattern. Public-facing constructors check
 * for null children before the fields are set. GetSlot exposes the children by index. A nested
 * Serializer writes the children and reads them back in the same order. Replace and Copy rebuild
 * nodes through SqlEmit.Instance, and a nested Builder collects members before BuildImpl produces
 * a node. SqlDateTimeType reports its type, size and name by delegating to the node it wraps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
    /// Compound class that represents the 'DateTimeDataType' node in the AST.
    /// It is an immutable node.
    /// </summary>
    public class SqlDateTimeDataType : SqlDateTime
    {
		// *************************************
		// Compound Members
		// *************************************

        public SqlKeyword Datetime;
		
		/// <summary>
		/// Non-unique name for the corresponding node.
		/// </summary>
		public new const string NodeName = "DateTimeDataType";

		/// <summary>
		/// Returned as the nested Serializer's Key, which tells this node type apart from others
		/// during serialization; the three classes here each carry a different value.
		/// </summary>
		private const long uniqueKey = 639276723486534038L;
		
        #region Check Inheritance

		/// <summary>
		/// Always reports SqlType.Datetime, whatever keyword is held, so SqlDateTimeType.Value
		/// gives Datetime whenever it wraps this node.
		/// </summary>
		public override SqlType Value { get { return SqlType.Datetime; } }
		/// <summary>
		/// Gives no size: a DATETIME keyword node carries no precision or length child, so callers
		/// such as SqlDateTimeType.GetSize must expect null here.
		/// </summary>
		public override SqlDataTypeSize GetSize()
		{
			return null;
		}
        #endregion
        
        #region Construction
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlDateTimeDataType"/> compound class.
        /// </summary>
        /// <param name="datetime">Value assigned to the Datetime slot reference property.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when datetime is null.</exception>
        [ExcludeFromCodeCoverage]
        internal SqlDateTimeDataType(SqlKeyword datetime)
            : this(MemberValidation(datetime) ? datetime : null, 0)
        { }

        /// <summary>
        /// Runs inside the constructor initializer, so it throws before any field is assigned. The
        /// ternary that calls it always passes the argument through unchanged, because the method
        /// either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword datetime)
        {
            // Names the missing member so the ArgumentNullException points at the member that is
            // null rather than at a constructor parameter.
            string nullMember =
                datetime == null ? "Datetime" :
                null;
            if (nullMember != null)
                throw new System.ArgumentNullException(nullMember, "SqlDateTimeDataType must not contain null members.");
            return true;
        }
		
		/// <summary>
		/// The unused int parameter only separates this overload from the validating one. It stores
		/// the keyword without a null check, and deserialization calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected SqlDateTimeDataType(SqlKeyword datetime, int __filler)
			:
            base(0)
        {
            this.Datetime = datetime;
        }
        #endregion

        #region Token and Error Construction
        
        /// <summary>
        /// Same validation as the plain constructor, but it also records the source location for
        /// nodes created from parsed text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDateTimeDataType(SqlKeyword datetime, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(datetime) ? datetime : null)
        { }

        /// <summary>
        /// Passes isError false to the base, marking a well-formed node that has a location; the
        /// argument order differs from the internal overload so the two signatures do not clash.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDateTimeDataType(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword datetime)
            : base(ref locationInfo, false)
        {
            this.Datetime = datetime;
        }

        /// <summary>
        /// Makes a located node with no keyword set. Whether it counts as an error depends on the
        /// caller's flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDateTimeDataType(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error-node form built from raw text atoms; Datetime stays null, so code reading this
        /// child must allow for null on error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDateTimeDataType(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Location-only error node; passes isError true and leaves Datetime null. The factory's
        /// CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDateTimeDataType(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        /// <summary>
        /// Wraps a single plain atom through the base constructor; no child is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDateTimeDataType(Zenletia.Common.AST.PlainAtom node):
            base(node)
        { }
        #endregion

        #region Children access
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.DateTimeDataType; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // The assert only fires in debug builds. In release builds an out-of-range index falls
            // through to the default branch and throws ArgumentException instead.
            System.Diagnostics.Debug.Assert(0 <= index && index < SlotCount);
            switch (index)
            {
                // Slot 0 is the only child; SlotCount must stay in step with the cases in this
                // switch.
                case 0: return slot.Fill(this.Datetime);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        #endregion

        #region Visitor invocation
        #endregion

        #region Builders
        #endregion

        #region Node Factory
        
        /// <summary>
        /// Factory instance for 'DateTimeDataType' compound type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory :Zenletia.Common.AST.Factory<SqlDateTimeDataType, SqlDateTimeDataType.Builder>
        {
            #region Abstract class implementation
            /// <summary>
            /// Called by the shared factory when parsing fails at a known location, giving a typed
            /// placeholder node whose children are null.
            /// </summary>
            protected override SqlDateTimeDataType CreateErrorNode(
				ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlDateTimeDataType(ref location);
            }

            protected override SqlDateTimeDataType CreateErrorNode(
				Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SqlDateTimeDataType(text);
            }
			
			/// <summary>
			/// Starts a builder from an existing node so its members can be edited and rebuilt.
			/// </summary>
			public override SqlDateTimeDataType.Builder CreateBuilder(SqlDateTimeDataType node) {
				return new SqlDateTimeDataType.Builder(node);
			}
            #endregion
        }
        #endregion

        #region Serialization

        /// <summary>
        /// Serializer implementation for the 'DateTimeDataType' AST node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlDateTimeDataType>
        {
            #region Private methods
		
            /// <summary>
            /// Invoked when object instance is to be serialized.
            /// </summary>
            /// <param name="node">Class instance to be serialized.</param>
            /// <param name="ctx">Context for SerializeR</param>
            protected override void WriteChildren(SqlDateTimeDataType node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes the single child. CreateObject must read children back in exactly this
                // order.
                ctx.Write(node.Datetime);
            }

            /// <summary>
            /// Invoked when new class instance is to be created during deserialization
            /// </summary>
            /// <param name="ctx">Context for Deserializer</param>
            /// <returns>Constructed node from deserializer.</returns>
            protected override SqlDateTimeDataType CreateObject( Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the filler constructor, so a null keyword in serialized data is stored
                // without the null check.
                return new SqlDateTimeDataType((SqlKeyword)ctx.Read(), 0);
            }
			#endregion
			
			public override long Key { get { return uniqueKey; } }
        }
        #endregion
        
		#region Replace
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Rebuilds the node with the replacer applied to its child. A new instance is
			// returned, because nodes are not mutated in place.
			return SqlEmit.Instance.CreateDateTimeDataType(
				ctx.Apply(Datetime)
			);
		}
		
		#endregion
		
		#region Copy
		[ExcludeFromCodeCoverage]
		public SqlDateTimeDataType Copy(
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Copies by emitting a new node that shares the same keyword child, then registers the
			// copy with the tracker; a null tracker source is passed straight to TrackCopy.
			SqlDateTimeDataType copy = SqlEmit.Instance.CreateDateTimeDataType(
				this.Datetime
			);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		#endregion

        #region Class Configuration
        
		/// <summary>
		/// Holds the factory once the Factory getter has created it; it is null until first access.
		/// </summary>
		private static SqlDateTimeDataType.NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<SqlDateTimeDataType, SqlDateTimeDataType.Builder> Factory {
			get{
				// Creates the factory on first use and hands back that same instance on later
				// calls.
				if(factory == null)
					factory = new SqlDateTimeDataType.NodeFactory();
				return factory;
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlDateTimeDataType>
		{
			#region Construction
			/// <summary>
			/// The origin is optional. With an origin, BuildImpl returns a copy of it; without one,
			/// it emits a new node.
			/// </summary>
			public Builder(SqlDateTimeDataType origin = null)
				:base(origin) {}
			#endregion
			
			#region Node members
			public override int TypeId { get{ return SqlConstants.DateTimeDataType; } }
			#endregion
			
			#region Build
			protected override SqlDateTimeDataType BuildImpl()
			{
				// With an origin present, the build is a tracked copy of that origin, so builder
				// state is not consulted for this class.
				if (null != base.Origin)
					return Origin.Copy(base.CopyTrackerToken);
				try
				{
					// With no origin, only the builder's Comments are passed to the emitter; any
					// ArgumentNullException it throws is turned into the builder's missing-member
					// error.
					return SqlEmit.Instance.DateTimeDataType(
						Comments
					);
				}
				catch(System.ArgumentNullException ex)
				{
					// Turns a null-member failure into the base builder's own exception type, so
					// callers see one error kind for incomplete builders.
					throw GetMissingMemberException(ex);
				}
			}
			#endregion
		}

        #region Generic Return Visitation
        #endregion
        
		#region Reflection Visitation
        #endregion

        #endregion
	}
	
	/// <summary>
    /// Compound class that represents the 'DateTimeFactor' node in the AST.
    /// It is an immutable node.
    /// </summary>
    public class SqlDateTimeFactor : SqlExpr
    {
		// *************************************
		// Compound Members
		// *************************************

        public readonly SqlExpr Primary;

        /// <summary>
        /// Second child; it is required together with Primary, because MemberValidation rejects
        /// either one being null.
        /// </summary>
        public readonly SqlAtTimeZone TimeZone;

		/// <summary>
		/// Non-unique name for the corresponding node.
		/// </summary>
		public new const string NodeName = "DateTimeFactor";

		/// <summary>
		/// Serializer key for this node type, distinct from the other two classes' keys.
		/// </summary>
		private const long uniqueKey = 639276723486535154L;
		
        #region Construction
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlDateTimeFactor"/> compound class.
        /// </summary>
        /// <param name="primary">Value assigned to the Primary slot reference property.</param>
        /// <param name="timeZone">Value assigned to the TimeZone slot reference property.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when primary or timeZone is null.</exception>
        [ExcludeFromCodeCoverage]
        internal SqlDateTimeFactor(SqlExpr primary, SqlAtTimeZone timeZone)
            : this(MemberValidation(primary,timeZone) ? primary : null, timeZone, 0)
        { }

        /// <summary>
        /// Checks Primary first, then TimeZone, and names only the first null member found. For
        /// example, if both are null, the exception names "Primary".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr primary, SqlAtTimeZone timeZone)
        {
            string nullMember =
                primary == null ? "Primary" :
                timeZone == null ? "TimeZone" :
                null;
            if (nullMember != null)
                throw new System.ArgumentNullException(nullMember, "SqlDateTimeFactor must not contain null members.");
            return true;
        }
		
		/// <summary>
		/// Filler overload that assigns both children without checks; the deserializer and the
		/// validating constructor both end up here.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected SqlDateTimeFactor(SqlExpr primary, SqlAtTimeZone timeZone, int __filler)
			:
            base(0)
        {
            this.Primary = primary;
            this.TimeZone = timeZone;
        }
        #endregion

        #region Token and Error Construction
        
        /// <summary>
        /// Validates both children, then records the source location through the protected
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDateTimeFactor(SqlExpr primary, SqlAtTimeZone timeZone, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(primary,timeZone) ? primary : null, timeZone)
        { }

        /// <summary>
        /// Marks a valid, located node by passing isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDateTimeFactor(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlExpr primary, SqlAtTimeZone timeZone)
            : base(ref locationInfo, false)
        {
            this.Primary = primary;
            this.TimeZone = timeZone;
        }

        /// <summary>
        /// Located node whose children are left null; the caller decides the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDateTimeFactor(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SqlDateTimeFactor(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SqlDateTimeFactor(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlDateTimeFactor(Zenletia.Common.AST.PlainAtom node):
            base(node)
        { }
        #endregion

        #region Children access
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.DateTimeFactor; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // In release builds, indexes outside 0..1 reach the default branch and throw
            // ArgumentException.
            System.Diagnostics.Debug.Assert(0 <= index && index < SlotCount);
            switch (index)
            {
                case 0: return slot.Fill(this.Primary);
                // Slot order here (Primary, then TimeZone) matches the serializer's write and read
                // order.
                case 1: return slot.Fill(this.TimeZone);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Two children, so slots 0 and 1 are the only valid indexes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        #endregion

        #region Visitor invocation
        #endregion

        #region Builders
		/// <summary>
		/// Atomic precedence tells the expression printer this node needs no surrounding
		/// parentheses when nested inside other expressions.
		/// </summary>
		protected internal override Precedence Precedence { get { return Precedence.Atomic; } }
        #endregion
        
        #region Node Factory
        
        /// <summary>
        /// Factory instance for 'DateTimeFactor' compound type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory :Zenletia.Common.AST.Factory<SqlDateTimeFactor, SqlDateTimeFactor.Builder>
        {
            #region Abstract class implementation
            /// <summary>
            /// Factory hook for failed parses; returns an error node with both children null.
            /// </summary>
            protected override SqlDateTimeFactor CreateErrorNode(
				ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlDateTimeFactor(ref location);
            }

            protected override SqlDateTimeFactor CreateErrorNode(
				Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SqlDateTimeFactor(text);
            }
			
			public override SqlDateTimeFactor.Builder CreateBuilder(SqlDateTimeFactor node) {
				return new SqlDateTimeFactor.Builder(node);
			}
            #endregion
        }
        #endregion

        #region Serialization

        /// <summary>
        /// Serializer implementation for the 'DateTimeFactor' AST node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlDateTimeFactor>
        {
            #region Private methods
		
            /// <summary>
            /// Invoked when object instance is to be serialized.
            /// </summary>
            /// <param name="node">Class instance to be serialized.</param>
            /// <param name="ctx">Context for SerializeR</param>
            protected override void WriteChildren(SqlDateTimeFactor node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes Primary before TimeZone; CreateObject reads them back in this same order.
                ctx.Write(node.Primary);
                ctx.Write(node.TimeZone);
            }

            /// <summary>
            /// Invoked when new class instance is to be created during deserialization
            /// </summary>
            /// <param name="ctx">Context for Deserializer</param>
            /// <returns>Constructed node from deserializer.</returns>
            protected override SqlDateTimeFactor CreateObject( Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads Primary then TimeZone and casts each; an entry of the wrong type would
                // throw InvalidCastException. The filler constructor skips null checks.
                return new SqlDateTimeFactor((SqlExpr)ctx.Read(), (SqlAtTimeZone)ctx.Read(), 0);
            }
			#endregion
			
			public override long Key { get { return uniqueKey; } }
        }
        #endregion
        
		#region Replace
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Applies the replacer to each child separately, then emits a fresh node from the
			// results.
			return SqlEmit.Instance.CreateDateTimeFactor(
				ctx.Apply(Primary),
				ctx.Apply(TimeZone)
			);
		}
		
		#endregion
		
		#region Copy
		[ExcludeFromCodeCoverage]
		public SqlDateTimeFactor Copy(SqlExpr primary = null, SqlAtTimeZone timeZone = null,
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Null arguments fall back to this node's children, so Copy can swap a child but never
			// clear one. For example, Copy(timeZone: tz) keeps Primary and replaces only TimeZone.
			SqlDateTimeFactor copy = SqlEmit.Instance.CreateDateTimeFactor(
				primary ?? this.Primary,
				timeZone ?? this.TimeZone
			);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		#endregion

        #region Class Configuration
        
		/// <summary>
		/// Holds the factory after first access through the Factory getter.
		/// </summary>
		private static SqlDateTimeFactor.NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<SqlDateTimeFactor, SqlDateTimeFactor.Builder> Factory {
			get{
				if(factory == null)
					factory = new SqlDateTimeFactor.NodeFactory();
				return factory;
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlDateTimeFactor>
		{
			#region Construction
			/// <summary>
			/// Seeds the builder's members from the origin so getters return the current children
			/// before any edit.
			/// </summary>
			public Builder(SqlDateTimeFactor origin = null)
				:base(origin) {
				if(null != origin) {
					this.primary.Value = origin.Primary;
					this.timeZone.Value = origin.TimeZone;
				}
			}
			#endregion
			
			#region Node members
			public override int TypeId { get{ return SqlConstants.DateTimeFactor; } }
			
			/// <summary>
			/// Holds either a node value or a nested builder for Primary; BuildImpl reads it
			/// through GetValue.
			/// </summary>
			private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> primary;
			public Zenletia.Common.AST.MemberProxy<SqlExpr> GetPrimarySlot() {
				// The proxy reaches the member field by reference, so edits made through the proxy
				// land in this builder's storage.
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<SqlDateTimeFactor.Builder, SqlExpr>(this, m => ref m.primary);
			}
			
			public SqlExpr Primary {
				get {
					return primary.Value;
				}
				set {
					// Rejects null up front with ArgumentNullException; to drop a child, rebuild
					// rather than assign null.
					primary.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Primary value can't be null."), this);
				}
			}
			
			public TBuilder GetPrimaryBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				// Returns a child builder for Primary, created through the supplied factory and
				// tied to the primary member field.
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref primary);
			}
			
			public void SetPrimaryBuilder<TNode> (Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				// Attaches an external builder for Primary; its result is taken when the member's
				// value is read at build time.
				this.primary.SetBuilder(builder, this);
			}
			/// <summary>
			/// Storage for the TimeZone member, following the same value-or-builder rules as
			/// primary.
			/// </summary>
			private Zenletia.Common.AST.BaseBuilder.Member<SqlAtTimeZone> timeZone;
			public Zenletia.Common.AST.MemberProxy<SqlAtTimeZone> GetTimeZoneSlot() {
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<SqlDateTimeFactor.Builder, SqlAtTimeZone>(this, m => ref m.timeZone);
			}
			
			public SqlAtTimeZone TimeZone {
				get {
					return timeZone.Value;
				}
				set {
					timeZone.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "TimeZone value can't be null."), this);
				}
			}
			
			public TBuilder GetTimeZoneBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlAtTimeZone
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref timeZone);
			}
			
			public void SetTimeZoneBuilder<TNode> (Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : SqlAtTimeZone
			{
				this.timeZone.SetBuilder(builder, this);
			}
			#endregion
			
			#region Build
			protected override SqlDateTimeFactor BuildImpl()
			{
				// With an origin, any member the builder has not resolved is passed to Copy as
				// null, and Copy keeps the origin's child for it.
				if (null != base.Origin)
					return Origin.Copy(
						primary.GetValue(),
						timeZone.GetValue(),
						base.CopyTrackerToken);
				try
				{
					// Without an origin, both members must be set; the emitter's null check raises
					// ArgumentNullException, which is converted below.
					return SqlEmit.Instance.DateTimeFactor(
						primary.GetValue(),
						timeZone.GetValue()
					);
				}
				catch(System.ArgumentNullException ex)
				{
					// Converts the emitter's null-member failure into the builder's missing-member
					// exception.
					throw GetMissingMemberException(ex);
				}
			}
			#endregion
		}

        #region Generic Return Visitation
        #endregion
        
		#region Reflection Visitation
        #endregion

        #endregion
	}
	
	/// <summary>
    /// Root node class that represents the "DateTimeType" AST node.
    /// </summary>
	[CategoryAttribute("Data Type", true, false)]
    public class SqlDateTimeType :    SqlDataType , IDynamicGrammarElement
    {
		// *************************************
		// Compound Members
		// *************************************

        public readonly SqlDateTime DateTime;

		/// <summary>
		/// Non-unique name for the corresponding node.
		/// </summary>
		public new const string NodeName = "DateTimeType";

		/// <summary>
		/// Serializer key for the DateTimeType node.
		/// </summary>
		private const long uniqueKey = 639276723486536192L;
		
        #region Construction
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlDateTimeType"/> compound class.
        /// </summary>
        /// <param name="dateTime">Value assigned to the DateTime slot reference property.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when dateTime is null.</exception>
        [ExcludeFromCodeCoverage]
        internal SqlDateTimeType(SqlDateTime dateTime)
            : this(MemberValidation(dateTime) ? dateTime : null, 0)
        { }

        /// <summary>
        /// Rejects a null wrapped node before construction proceeds, naming "DateTime" in the
        /// exception.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlDateTime dateTime)
        {
            string nullMember =
                dateTime == null ? "DateTime" :
                null;
            if (nullMember != null)
                throw new System.ArgumentNullException(nullMember, "SqlDateTimeType must not contain null members.");
            return true;
        }
		
		/// <summary>
		/// Filler overload that stores the wrapped node without checks; the deserializer uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected SqlDateTimeType(SqlDateTime dateTime, int __filler)
			:
            base(0)
        {
            this.DateTime = dateTime;
        }
        #endregion

        #region Token and Error Construction
        
        /// <summary>
        /// Validating constructor that also keeps the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDateTimeType(SqlDateTime dateTime, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(dateTime) ? dateTime : null)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlDateTimeType(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlDateTime dateTime)
            : base(ref locationInfo, false)
        {
            this.DateTime = dateTime;
        }

        [ExcludeFromCodeCoverage]
        protected SqlDateTimeType(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SqlDateTimeType(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SqlDateTimeType(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlDateTimeType(Zenletia.Common.AST.PlainAtom node):
            base(node)
        { }
        #endregion

        #region Children access
		
		/// <summary>
		/// Type identifier used by the AST base; the builder's TypeId returns the same constant.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.DateTimeType; } }

        /// <summary>
        /// One child slot; an index other than 0 throws ArgumentException in release builds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            System.Diagnostics.Debug.Assert(0 <= index && index < SlotCount);
            switch (index)
            {
                case 0: return slot.Fill(this.DateTime);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        #endregion

        #region Visitor invocation
        #endregion

        #region Check Inheritance

		/// <summary>
		/// Delegates to the wrapped node, so the result depends on its kind; wrapping
		/// SqlDateTimeDataType yields null.
		/// </summary>
		public override ITypeSize GetSize()
		{
			return DateTime.GetSize();
		}

		/// <summary>
		/// The SQL type comes from the wrapped node. For example, wrapping SqlDateTimeDataType
		/// gives SqlType.Datetime.
		/// </summary>
		public override SqlType Value
		{
			get {
				return DateTime.Value;
			}
		}

		/// <summary>
		/// Upper-cases the name from GetName, and replaces TIMESTAMP with the marker string
		/// "IGNORE_GRAMMAR_ELEMENT". An unknown wrapped kind gives an empty string.
		/// </summary>
		public string GetGrammarElement(IElementsContext elementsContext)
		{
			string name = GetName(NameFormat.Name).ToUpperInvariant();
			if(name.Equals("TIMESTAMP"))
			{
				return "IGNORE_GRAMMAR_ELEMENT";
			}
			return name;
		}

		/// <summary>
		/// The format argument is not used; the name is the text of the wrapped node's keyword
		/// kind.
		/// </summary>
		public override string GetName(NameFormat format)
		{
			// Matches the wrapped node's concrete type and reads that type's keyword member. A new
			// date/time node type needs a case here, or it gets an empty name.
			switch(DateTime)
			{
				case SqlDateTimeDataType dtdt: return EnumValues.ToText(dtdt.Datetime.Kind);
				case SqlDate sdt: return EnumValues.ToText(sdt.Date.Kind);
				case SqlTime st: return EnumValues.ToText(st.Time.Kind);
				case SqlTimestamp sts: return EnumValues.ToText(sts.Timestamp.Kind);
				case SqlTimestamptzType sttzt: return EnumValues.ToText(sttzt.Timestamptz.Kind);
				case SqlTimetzType sttzt: return EnumValues.ToText(sttzt.Timetz.Kind);
			}
			// Reached when the wrapped node matches none of the listed types.
			return string.Empty;
		}

		/// <summary>
		/// Yields exactly one empty string.
		/// </summary>
		public override IEnumerable<string> Names
		{
			get {
				yield return string.Empty;
			}
		}
        #endregion
        
        #region Node Factory
        
        /// <summary>
        /// Factory instance for 'DateTimeType' compound type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory :Zenletia.Common.AST.Factory<SqlDateTimeType, SqlDateTimeType.Builder>
        {
            #region Abstract class implementation
            protected override SqlDateTimeType CreateErrorNode(
				ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlDateTimeType(ref location);
            }

            protected override SqlDateTimeType CreateErrorNode(
				Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SqlDateTimeType(text);
            }
			
			public override SqlDateTimeType.Builder CreateBuilder(SqlDateTimeType node) {
				return new SqlDateTimeType.Builder(node);
			}
            #endregion
        }
        #endregion

        #region Serialization

        /// <summary>
        /// Serializer implementation for the 'DateTimeType' AST node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlDateTimeType>
        {
            #region Private methods
		
            /// <summary>
            /// Invoked when object instance is to be serialized.
            /// </summary>
            /// <param name="node">Class instance to be serialized.</param>
            /// <param name="ctx">Context for SerializeR</param>
            protected override void WriteChildren(SqlDateTimeType node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.DateTime);
            }

            /// <summary>
            /// Invoked when new class instance is to be created during deserialization
            /// </summary>
            /// <param name="ctx">Context for Deserializer</param>
            /// <returns>Constructed node from deserializer.</returns>
            protected override SqlDateTimeType CreateObject( Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads the wrapped node and casts it to SqlDateTime; the filler constructor skips
                // the null check.
                return new SqlDateTimeType((SqlDateTime)ctx.Read(), 0);
            }
			#endregion
			
			public override long Key { get { return uniqueKey; } }
        }
        #endregion
        
		#region Replace
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Applies the replacer to the wrapped node and emits a new DateTimeType around the
			// result.
			return SqlEmit.Instance.CreateDateTimeType(
				ctx.Apply(DateTime)
			);
		}
		
		#endregion
		
		#region Copy
		[ExcludeFromCodeCoverage]
		public SqlDateTimeType Copy(SqlDateTime dateTime = null,
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current wrapped node, so Copy cannot clear this child.
			SqlDateTimeType copy = SqlEmit.Instance.CreateDateTimeType(
				dateTime ?? this.DateTime
			);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		#endregion

        #region Class Configuration
        
		private static SqlDateTimeType.NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<SqlDateTimeType, SqlDateTimeType.Builder> Factory {
			get{
				if(factory == null)
					factory = new SqlDateTimeType.NodeFactory();
				return factory;
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlDateTimeType>
		{
			#region Construction
			/// <summary>
			/// Seeds the dateTime member from the origin so the getter returns its child before
			/// edits.
			/// </summary>
			public Builder(SqlDateTimeType origin = null)
				:base(origin) {
				if(null != origin) {
					this.dateTime.Value = origin.DateTime;
				}
			}
			#endregion
			
			#region Node members
			public override int TypeId { get{ return SqlConstants.DateTimeType; } }
			
			/// <summary>
			/// Holds the wrapped node or a nested builder for it; it is resolved by GetValue at
			/// build time.
			/// </summary>
			private Zenletia.Common.AST.BaseBuilder.Member<SqlDateTime> dateTime;
			public Zenletia.Common.AST.MemberProxy<SqlDateTime> GetDateTimeSlot() {
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<SqlDateTimeType.Builder, SqlDateTime>(this, m => ref m.dateTime);
			}
			
			public SqlDateTime DateTime {
				get {
					return dateTime.Value;
				}
				set {
					// Null is refused immediately with ArgumentNullException.
					dateTime.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "DateTime value can't be null."), this);
				}
			}
			
			public TBuilder GetDateTimeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlDateTime
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref dateTime);
			}
			
			public void SetDateTimeBuilder<TNode> (Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : SqlDateTime
			{
				this.dateTime.SetBuilder(builder, this);
			}
			#endregion
			
			#region Build
			/// <summary>
			/// With an origin, the build copies it, keeping the origin's child if none was set.
			/// Without one, the emitter is called and a missing child becomes the missing-member
			/// exception.
			/// </summary>
			protected override SqlDateTimeType BuildImpl()
			{
				if (null != base.Origin)
					return Origin.Copy(
						dateTime.GetValue(),
						base.CopyTrackerToken);
				try
				{
					// Emits a new node from the resolved member; its null check is what reports an
					// unset DateTime.
					return SqlEmit.Instance.DateTimeType(
						dateTime.GetValue()
					);
				}
				catch(System.ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
			#endregion
		}

        #region Generic Return Visitation
        #endregion
        
		#region Reflection Visitation
        #endregion

        #endregion
	}
}
