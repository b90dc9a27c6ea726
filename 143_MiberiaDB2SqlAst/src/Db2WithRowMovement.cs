using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

using ThisNodeType = Miberia.DB2.Sql.Ast.Db2WithRowMovement;
using BaseNodeType = Miberia.AnsiSql.AST.SqlViewOption;



namespace Miberia.DB2.Sql.Ast
{
	[SuppressMessage("ReSharper", "JoinNullCheckWithUsage")]
	public partial class Db2WithRowMovement : BaseNodeType 
	{
		/// <summary>
		/// With, Row and MOVEMENT are required. No is the optional keyword that flips the meaning
		/// of the option to "with no row movement".
		/// </summary>
		public readonly SqlKeyword With;
		public readonly Option<SqlKeyword> No;
		public readonly SqlKeyword Row;
		public readonly Db2Keyword MOVEMENT;

		public const string NodeName = "WithRowMovement";

		/// <summary>
		/// This is read in every constructor so that Db2LanguageServices.InitToken is initialized
		/// before any instance exists.
		/// </summary>
		private static readonly Nil InitToken;

		static Db2WithRowMovement()
		{
			InitToken = Db2LanguageServices.InitToken;
		}

		#region Constructors

		/// <summary>
		/// Internal constructor for the <see cref="ThisNodeType"/> class.
		/// </summary>
		/// <exception cref="ArgumentNullException">
		/// <para>Thrown when one or more required arguments are null.</para>
		/// </exception>
		[ExcludeFromCodeCoverage]
		internal Db2WithRowMovement(SqlKeyword with, Option<SqlKeyword> no, SqlKeyword row, Db2Keyword mOVEMENT)
			: this(MemberValidation(with, row, mOVEMENT) ? with : null, no, row, mOVEMENT, 0)
		{
		}
		
		/// <summary>
		/// Checks With, then Row, then MOVEMENT, and reports only the first null one. It returns
		/// true so it can run inside a constructor initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword with, SqlKeyword row, Db2Keyword mOVEMENT)
		{
			var entryValidation = 
				with == null ? nameof(With) : 
				row == null ? nameof(Row) : 
				mOVEMENT == null ? nameof(MOVEMENT) : 
				null;
			if (entryValidation != null)
			{
				throw new ArgumentNullException(entryValidation, $"{nameof(Db2WithRowMovement)} must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Protected constructor for the <see cref="ThisNodeType"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2WithRowMovement(SqlKeyword with, Option<SqlKeyword> no, SqlKeyword row, Db2Keyword mOVEMENT, int __filler)
										   : base(0)
		{
			_ = InitToken;
			With = with;
			No = no;
			Row = row;
			MOVEMENT = mOVEMENT;
		}
		
		/// <summary>
		/// Internal constructor for the <see cref="ThisNodeType"/> class.
		/// </summary>
		/// <exception cref="ArgumentNullException">
		/// <para>Thrown when one or more required arguments are null.</para>
		/// </exception>
		[ExcludeFromCodeCoverage]
		internal Db2WithRowMovement(SqlKeyword with, Option<SqlKeyword> no, SqlKeyword row, Db2Keyword mOVEMENT, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(with, row, mOVEMENT) ? with : null, no, row, mOVEMENT)
		{
		}

		/// <summary>
		/// Protected constructor for the <see cref="ThisNodeType"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2WithRowMovement(ref LocationInfo locationInfo, SqlKeyword with, Option<SqlKeyword> no, SqlKeyword row, Db2Keyword mOVEMENT)
										   : base(ref locationInfo, isError: false)
		{
			_ = InitToken;
			With = with;
			No = no;
			Row = row;
			MOVEMENT = mOVEMENT;
		}
		
		/// <summary>
		/// Protected constructor for the <see cref="ThisNodeType"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2WithRowMovement(ref LocationInfo locationInfo, bool isError)
										   : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Protected constructor for the <see cref="ThisNodeType"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2WithRowMovement(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Protected constructor for the <see cref="ThisNodeType"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2WithRowMovement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Protected constructor for the <see cref="ThisNodeType"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2WithRowMovement(PlainAtom node)
										   : base(node)
		{
			_ = InitToken;
		}
		#endregion
		#region Properties

		/// <summary>
		/// Gets the node type identifier for the current node instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Db2Constants.WithRowMovement; }
		}
		#endregion
		
		/// <summary>
		/// Slots follow the source order WITH, NO, ROW, MOVEMENT. SlotCount must stay at 4 to
		/// match.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(With);
				case 1: return No.Fill(ref slot);
				case 2: return slot.Fill(Row);
				case 3: return slot.Fill(MOVEMENT);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } } 
		
		#region Node Factory
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<ThisNodeType, ThisNodeType.Builder>
		{
			protected override ThisNodeType CreateErrorNode(ref LocationInfo location)
			{
				return new ThisNodeType(ref location);
			}

			protected override ThisNodeType CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new ThisNodeType(text);
			}
			
			public override ThisNodeType.Builder CreateBuilder(ThisNodeType node)
			{
				return new ThisNodeType.Builder(node);
			}
		}

		/// <summary>
		/// Lazy, unsynchronized creation: concurrent first access may build more than one factory.
		/// </summary>
		private static ThisNodeType.NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<ThisNodeType, ThisNodeType.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		#endregion

		#region Copying

		/// <summary>
		/// Returns a deep copy of this node.
		/// </summary>
		/// <returns>A deep copy of this node that does not have any parent.</returns>
		[ExcludeFromCodeCoverage]
		public ThisNodeType Copy(bool? no = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only No can be changed in a copy. With null it is kept, with true the NO keyword is
			// inserted, and with false it is removed. With, Row and MOVEMENT are always reused
			// from this node.
			var copy = Db2Emit.Instance.CreateWithRowMovement(With, no.HasValue ? no.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.No : Option.Empty : No, Row, MOVEMENT);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateWithRowMovement(ctx.Apply(this.With), ctx.Apply(this.No), ctx.Apply(this.Row), ctx.Apply(this.MOVEMENT));
		}
		#endregion

		#region Language Services

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return Db2LanguageServices.Instance; }
		}
		#endregion
		
		#region Serialization
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<ThisNodeType>
		{
			/// <summary>
			/// Gets the unique key identifier that identifies the serialized data of this node serializer.
			/// </summary>
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// This order is the serialized format. CreateObject must read the same four items in
			/// the same sequence.
			/// </summary>
			protected override void WriteChildren(ThisNodeType node, SerializerContext ctx)
			{
				ctx.Write(node.With);
				node.No.Serialize(ctx);
				ctx.Write(node.Row);
				ctx.Write(node.MOVEMENT);
			}
			
			protected override ThisNodeType CreateObject(SerializerContext ctx)
			{
				// The filler constructor bypasses MemberValidation, so null members in the stream
				// are not rejected here.
				return new ThisNodeType((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), (Db2Keyword)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Provides the unique identification key for this class.
		/// </summary>
		private const long uniqueKey = 639276723740266463L;
		#endregion
	}

	/// <summary>The builder class for <see cref="ThisNodeType" />.</summary>
	public partial class Db2WithRowMovement
	{
		/// <summary>Builder for creating <see cref="Db2WithRowMovement" /> nodes.</summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2WithRowMovement>
		{
			/// <summary>
			/// A null value means "keep the origin's value". It is set to true only when the origin
			/// already has NO.
			/// </summary>
			private bool? no;

			public Builder(Db2WithRowMovement origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.No.HasValue) {
						no = origin.No.HasValue;
					} 
				}
			}
			
			public override int TypeId { get { return Db2Constants.WithRowMovement; } }

			public bool? No
			{
				get { return no; }
				set 
				{ 
					no = value;
					SetModified();
				}
			}

			
					
			/// <summary>
			/// With an origin, only the No flag is applied. Without one, the missing-member
			/// exception from the emitter is rethrown in the builder's own form.
			/// </summary>
			protected override ThisNodeType BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(	
							no: no, 
							trackerTokenSource: CopyTrackerToken);
				try
				{
					return Db2Emit.Instance.WithRowMovement(no, comments: Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
