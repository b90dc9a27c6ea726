/*
 * Models an empty-statement node that derives from SqlStat and whose only child is a semicolon
 * punctuator, with validation, slot, factory, serializer, copy and builder support. The internal
 * constructors reject a null semicolon before delegating to protected constructors that store it,
 * while the serializer reads it back through the unvalidated one. Copy and Replace create new
 * nodes through SqlEmit.Instance. The Builder holds no child state: it either copies its Origin or
 * asks SqlEmit for a node from the collected comments alone.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


namespace Miberia.AnsiSql.AST
{	
	/// <summary>
	/// Represents the 'EmptyStat' reference node.
	/// </summary>	
	public class SqlEmptyStat : SqlStat
	{
		/// <summary>
		/// Slot 0 and the only child. Copy carries it over unchanged, and the Builder offers no way
		/// to set it.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Semicolon;
		
		#region Public members

		/// <summary>
		/// MemberValidation runs inside the constructor-initializer argument list, so a null
		/// semicolon throws before the base constructor runs. The trailing 0 selects the storing
		/// overload.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Validated in MemberValidation")]
		[ExcludeFromCodeCoverage]
		internal SqlEmptyStat(Miberia.AnsiSql.AST.SqlPunctuator semicolon) : this(MemberValidation(semicolon) ? semicolon : null, 0) {}

		/// <summary>
		/// Throws ArgumentNullException naming Semicolon when it is null, and otherwise returns
		/// true, so the caller's conditional always forwards semicolon.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlPunctuator semicolon)
		{
			string missingArg = semicolon == null ? "Semicolon" : null;
			if (missingArg != null) throw new ArgumentNullException(missingArg, "SqlEmptyStat must not contain null members.");
			return true;
		}
		#endregion
		#region Protected members

		/// <summary>
		/// Stores the semicolon without checks. The int parameter only keeps this overload apart
		/// from the validated one, and the deserializer calls it directly.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[ExcludeFromCodeCoverage]
		protected SqlEmptyStat(Miberia.AnsiSql.AST.SqlPunctuator semicolon,int __filler) : base(0)
		{
			Semicolon = semicolon;
		}
		
		/// <summary>
		/// Applies the same validation as the other internal constructor and also forwards a source
		/// location.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Validated in MemberValidation")]
		[ExcludeFromCodeCoverage]
		internal SqlEmptyStat(Miberia.AnsiSql.AST.SqlPunctuator semicolon, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(semicolon) ? semicolon : null) {}

		/// <summary>
		/// Stores the semicolon and marks the node as not an error.
		/// </summary>
		[SuppressMessage("Microsoft.Language", "CSE0003:Use expression-bodied members", Justification = "Generated code.")]
		[ExcludeFromCodeCoverage]
		protected SqlEmptyStat(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlPunctuator semicolon) : base(ref locationInfo, false)
		{
			Semicolon = semicolon;
		}

		/// <summary>
		/// Lets a subclass choose the error flag; Semicolon stays null.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[ExcludeFromCodeCoverage]
		protected SqlEmptyStat(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
	
		/// <summary>
		/// Builds an error node from raw atoms, with no semicolon stored.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[ExcludeFromCodeCoverage]
		protected internal SqlEmptyStat(Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {}

		/// <summary>
		/// Builds an error node that has only a location, as the factory's CreateErrorNode does;
		/// Semicolon stays null.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
		[ExcludeFromCodeCoverage]
		protected internal SqlEmptyStat(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
		[ExcludeFromCodeCoverage]
		protected SqlEmptyStat(PlainAtom node): base(node) {}

		/// <summary>
		/// Uses the same constant as Builder.TypeId.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
		[ExcludeFromCodeCoverage]
		protected override int AstType 
		{ 
			get { return SqlConstants.EmptyStat; }
		}
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Only index 0 is valid, which matches a SlotCount of 1; any other index throws
			// ArgumentException.
			switch (index)
			{
				case 0: return slot.Fill(Semicolon);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		#endregion
		#region Factory
		/// <summary>
		/// Cached factory, created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<SqlEmptyStat, SqlEmptyStat.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlEmptyStat, SqlEmptyStat.Builder>
		{
			protected override SqlEmptyStat CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) 
			{ 
				return new SqlEmptyStat(ref location); 
			}

			[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "System.Object")]
			protected override SqlEmptyStat CreateErrorNode(Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new SqlEmptyStat(text);
			}

			/// <summary>
			/// Returns a builder whose Origin is node, so building from it copies node.
			/// </summary>
			public override SqlEmptyStat.Builder CreateBuilder(SqlEmptyStat node)
			{
				return new SqlEmptyStat.Builder(node);
			}
		}
		#endregion
		#region Serializer
		/// <summary>
		/// Discoverable by a MEF container as an ISerializerDelegate. WriteChildren writes only the
		/// semicolon, and CreateObject reads exactly one value back.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : Compound.CompoundSerializer<SqlEmptyStat>
		{
			public override long Key { get { return uniqueKey; } }

			[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "System.Object")]
			protected override void WriteChildren(SqlEmptyStat node, SerializerContext ctx)
			{
				ctx.Write(node.Semicolon);
			}

			[SuppressMessage("Microsoft.Branches.Analysis", "CA1303:Do not pass literals as localized parameters", MessageId = "Microsoft.Branches.Analysis.Core.ResultMessage.ProjectResultMessage.#ProjectLevel")]
			[SuppressMessage("Microsoft.Language", "CSE0003:UseExpressionBodyForLambdaExpressionsChecker", Justification = "Serializer Factory")]
			[SuppressMessage("Microsoft.Language", "CSE0003:UseExpressionBodyForMethodsChecker", Justification = "Serializer")]
			protected override SqlEmptyStat CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so the value read is not null-checked. The cast
				// through object fails at run time if that value is not an SqlPunctuator.
				return new SqlEmptyStat
				(
					(Miberia.AnsiSql.AST.SqlPunctuator)(object)ctx.Read(),
					0
				);
			}
		}
		#endregion
		#region Factory Support
		public new const string NodeName = "EmptyStat";
		private const long uniqueKey = 639276723486270682;
		#endregion
		#region Copy
		/// <summary>
		/// Takes no child arguments, so the copy always keeps this node's Semicolon. The only input
		/// is the token source handed to TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlEmptyStat Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SqlEmit.Instance.CreateEmptyStat(Semicolon);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		/// <summary>
		/// Passes the semicolon through ctx.Apply and emits a new node; this node stays unchanged.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Argument validated in builders")]
		[SuppressMessage("Microsoft.Language", "CSE0003:UseExpressionBodyForMethodsChecker", Justification = "Generated code using anemit type")]
		[SuppressMessage("Microsoft.CodeQuality", "CA1801:ReviewUnusedParameters")]
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateEmptyStat(ctx.Apply(Semicolon));
		}

		#endregion
		#region Builder
		/// <summary>
		/// Carries no child members; beyond its base it adds only TypeId and BuildImpl.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlEmptyStat>
		{
			[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Argument 'origin' cannot be null here")]
			public Builder(SqlEmptyStat origin = null) : base(origin)
			{
			}
			[ExcludeFromCodeCoverage]
			public override int TypeId { get { return SqlConstants.EmptyStat; } }
			
			#region Build
			/// <summary>
			/// With an Origin, the result is a copy of it carrying CopyTrackerToken. Without one,
			/// only Comments reach SqlEmit, and an ArgumentNullException from that call is replaced
			/// by the exception that GetMissingMemberException returns.
			/// </summary>
			[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Argument 'comments' Validated in SqlCompoundFactory")]
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Argument 'origin' cannot be null here")]
			[SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
			[SuppressMessage("Microsoft.Language", "CSE0003:UseExpressionBodyForMethodsChecker", Justification = "Generated code using compoundbuilder type")]
			[ExcludeFromCodeCoverage]
			protected override SqlEmptyStat BuildImpl()
			{
				if(Origin != null) return Origin.Copy(CopyTrackerToken);
				try
				{
					return SqlEmit.Instance.EmptyStat(Comments);
				}
				catch(ArgumentNullException exc)
				{
					throw GetMissingMemberException(exc);
				}
			}
			#endregion
		}
	}
	#endregion
}
