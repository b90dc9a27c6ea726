using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <content>
	/// Node "StatementTimingOption" class definition.
	///  <code>
	///			StatementTimingOption:
	///				"STATEMENT" "TIMING_POINT" timingPointInTriggerEventClause
	/// 		;
	///  </code>
	/// </content>
	public class OraStatementTimingOption 
		: OraCompound
		, IOraTimingPointOption
	{
		/// <summary>
		/// Node's Statement member field reference.
		/// </summary>
		public readonly  SqlKeyword Statement;
   
		/// <summary>
		/// Node's name constant.
		/// </summary>
		new public const string NodeName = "StatementTimingOption";

		/// <summary>
		/// Lazily created in Factory without locking; a race only creates a spare instance.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Serializer key for this node type; changing it breaks reading of data stored earlier.
		/// </summary>
		private const long uniqueKey = 639276723778966941L;

		#region Basic Constructors
		//
		// This block contains constructors that DO NOT allow member validation.
		// Children must have the same constructor to ensure validation is not allowed
		// through inheritance or containment into other classes.
		//
		// INTERNAL USE ONLY, DO NOT USE TO CREATE FROM OUTSIDE THIS CLASS!!
		//
	
		/// <summary>
		/// Initializes a new instance of the <see cref="OraStatementTimingOption" /> class.
		/// <br/>
		/// </summary>
		/// <param name="statement">Node's <see cref="Statement" /> member desired value.</param>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraStatementTimingOption(SqlKeyword statement)
			: this(MemberValidation(statement) ? statement : default(SqlKeyword), 0 /*filler*/)
		{ /*IMPORTANT - DO NOT ADD ANY CODE HERE! */ }

		/// <summary>
		/// Statement is the only member checked; a null one throws before the field is set.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword statement)
		{
			ArgumentNullException argumentException = statement == null ? new ArgumentNullException("Statement")
				: null;

			if (argumentException != null)
				throw new ArgumentNullException(argumentException.ParamName, "OraStatementTimingOption must not contain null members.");

			return true;
		}

		/// <summary>
		/// The int parameter only makes this overload different from the validating one, and it
		/// skips the null check; CreateObject in the serializer uses it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraStatementTimingOption(SqlKeyword statement, int __filler) 
			: base(0)
		{
			Statement = statement;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraStatementTimingOption(SqlKeyword statement, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(statement) ? statement : default(SqlKeyword))
		{ /*IMPORTANT - DO NOT ADD ANY CODE HERE! */	}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraStatementTimingOption(ref LocationInfo locationInfo, SqlKeyword statement) 
			: base(ref locationInfo, false /*non error node*/)
		{
			Statement = statement;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraStatementTimingOption(ref LocationInfo locationInfo, bool isError) 
			: base(ref locationInfo, isError)
		{ /*IMPORTANT - DO NOT ADD ANY CODE HERE! */	}
		#endregion

		#region Error Node Constructors
		//
		// This block contains constructors used to create error nodes.
		// Children must have the same constructor to ensure validation is not allowed
		// through inheritance or containment into other classes.
		//
		// INTERNAL USE ONLY, DO NOT USE TO CREATE FROM OUTSIDE THIS CLASS!!
		//
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraStatementTimingOption(Sequence<PlainAtom> text) 
			: base(text)
		{
			/* Do not add any code here */
		}
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraStatementTimingOption(ref LocationInfo locationInfo) 
			: base(ref locationInfo, true)
		{
			/* Do not add any code here */
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraStatementTimingOption(PlainAtom node) : base(node)
		{
			/* Do not add any code here */
		}
		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.StatementTimingOption;
			}
		}

		/// <summary>
		/// The node has a single slot, 0 for Statement; any other index throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0)return slot.Fill(this.Statement);

			throw new ArgumentException("Index out of bounds");
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 1;
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraStatementTimingOption, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// All members are passed on unchanged, so the copy differs from the source only in
		/// identity and in copy tracking.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraStatementTimingOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copiedNode = OraEmit.Instance.CreateStatementTimingOption(
				Statement);
			TrackCopy(copiedNode, trackerTokenSource);
			return copiedNode;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateStatementTimingOption(
				ctx.Apply(Statement));
		}
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		new
		private class NodeFactory : Factory<OraStatementTimingOption, Builder>
		{
			protected override OraStatementTimingOption CreateErrorNode(ref LocationInfo location)
			{
				return new OraStatementTimingOption(ref location);
			}

			protected override OraStatementTimingOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraStatementTimingOption(text);
			}

			public override Builder CreateBuilder(OraStatementTimingOption node)
			{
				return new Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		new
		internal class Serializer : CompoundSerializer<OraStatementTimingOption>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(OraStatementTimingOption node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Statement);
			}

			/// <summary>
			/// A null read from the stream reaches the node unchecked, since this constructor skips
			/// validation.
			/// </summary>
			protected override OraStatementTimingOption CreateObject(SerializerContext ctx)
			{
				return new OraStatementTimingOption((SqlKeyword)ctx.Read(),0);
			}
		}
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		new
		public class Builder : CompoundBuilder<OraStatementTimingOption>
		{
		
			public Builder(OraStatementTimingOption origin = null)
				: base(origin)
			{
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.StatementTimingOption;
				}
			}

			/// <summary>
			/// An origin means the node is copied; with no origin the emitter supplies Statement,
			/// and only the comments come from the builder.
			/// </summary>
			protected override OraStatementTimingOption BuildImpl()
			{
				if (Origin != null) // no member inspection here, as if some member has an error, Origin will never be != null.
				{
					return Origin.Copy(
						CopyTrackerToken
					);
				}
				try
				{
					return OraEmit.Instance.StatementTimingOption(
						Comments
					);
				}
				catch (ArgumentNullException argumentException)
				{
					throw GetMissingMemberException(argumentException);
				}
			}
		}
	}
}
