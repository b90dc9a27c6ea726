using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;



namespace Miberia.Ora.Sql.Ast
{
	//--------------------------- Compound Definition ------------------------

	/// <summary>
	/// OraNoForce Compound Type
	/// <para>
	/// Member        | Type        | Only Read | Position | Optional | Is List |
	/// --------------|-------------|-----------|----------|----------|---------|
	/// No            | Option<SqlKeyword>      | False     | 0        | True     | False   |
	/// Force         | SqlKeyword      | False     | 1        | False    | False   |
	/// </para>
	/// </summary>
	public class OraNoForce : SqlStartOption	{

		#region Members
		/// <summary>
		/// Absent when the source reads only FORCE; the Copy method and the builder treat it as a
		/// yes/no flag and rebuild it from the NO keyword.
		/// </summary>
		public readonly Option<SqlKeyword> No;
		public readonly SqlKeyword Force;
		#endregion Members

		#region Static members
		public const string NodeName = "NoForce";
		static readonly Nil InitToken = OraLanguageServices.InitToken;
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword force) {
			// Only Force is checked, because No is an Option and may be empty.
			string message =
					force == null? "Force" :
					null;
			if (message != null)
				throw new ArgumentNullException(message, "OraNoForce must not contain null members.");
			return true;
		}
		#endregion Static members

		#region Constructors
		[ExcludeFromCodeCoverage]
		internal OraNoForce(Option<SqlKeyword> no, SqlKeyword force) : this(MemberValidation(force) ? no : default, force, 0) { }

		[ExcludeFromCodeCoverage]
		internal OraNoForce(Option<SqlKeyword> no, SqlKeyword force, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(force) ? no : default, force) { }

		[ExcludeFromCodeCoverage]
		protected OraNoForce(Option<SqlKeyword> no, SqlKeyword force, int __filler) : base(0) {
			//This line is fundamental to make custom language services work
			//in the first inizialization.
			var tk = InitToken;
			// The members are stored without validation; this constructor is the one the
			// serializer uses, so it must accept whatever was written.
			this.No = no;
			this.Force = force;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraNoForce(
				ref LocationInfo locationInfo,
				Option<SqlKeyword> no,
				SqlKeyword force) : base(ref locationInfo, false) {
			//This line is fundamental to make custom language services work
			//in the first inizialization.
			var tk = InitToken;
			this.No = no;
			this.Force = force;
		}

		[ExcludeFromCodeCoverage]
		protected OraNoForce(ref LocationInfo locationInfo,bool isError) : base(ref locationInfo,isError) {
			//This line is fundamental to make custom language services work
			//in the first inizialization.
			var tk = InitToken;}


		[ExcludeFromCodeCoverage]
		protected internal OraNoForce(Sequence<PlainAtom> text) : base(text) {
			//This line is fundamental to make custom language services work
			//in the first inizialization.
			var tk = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal OraNoForce(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
			//This line is fundamental to make custom language services work
			//in the first inizialization.
			var tk = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraNoForce(PlainAtom node):base(node) {
			//This line is fundamental to make custom language services work
			//in the first inizialization.
			var tk = InitToken;
		}
		#endregion Constructors

		#region AST Override Members 
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.NoForce; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Slot order matches the member table: 0 is the optional NO, 1 is FORCE. The
			// serializer writes the members in this same order.
			if(index == 0)
				return No.Fill(ref slot);
			if(index == 1)
				return slot.Fill(Force);
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		#endregion AST Override Members

		#region Factory
		static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static new Factory<OraNoForce, Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraNoForce, Builder> {
			protected override OraNoForce CreateErrorNode(ref LocationInfo location) {
				return new OraNoForce(ref location);
			}
			protected override OraNoForce CreateErrorNode(Sequence<PlainAtom> text) {
				return new OraNoForce(text);
			}
			public override Builder CreateBuilder(OraNoForce node) {
				return new Builder(node);
			}
		}
		#endregion Factory

		#region Serialization
		/// <summary>
		/// The serializer registry looks up this key to find the reader for stored nodes, so
		/// changing it makes previously serialized trees unreadable.
		/// </summary>
		const long uniqueKey = 639276723780228771;
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraNoForce> {
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(OraNoForce node, SerializerContext ctx) {
				node.No.Serialize(ctx);
				ctx.Write(node.Force);
			}
			protected override OraNoForce CreateObject(SerializerContext ctx) {
				// The reads must follow the order used in WriteChildren: the Option first, then
				// Force. The trailing 0 only picks the constructor that skips validation.
				return new OraNoForce(Option<SqlKeyword>.Read(ctx),(SqlKeyword) ctx.Read(),0);
			}
		}
		#endregion Serialization

		#region Copy Methods
		/// <summary>
		/// Creates a new instance of OraNoForce to build an alter instance of this node 
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraNoForce Copy(
				bool? no = null,
				ICopyTrackerTokenSource trackerTokenSource = null
				) {
			// A null argument keeps the current No. True rebuilds it as the NO keyword and false
			// empties it, so the original token is not reused after an explicit change.
			var result = OraEmit.Instance.CreateNoForce(
					no==null? No 
						: (no.Value? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.No : (Option<SqlKeyword>)Option.Empty),
					Force
					);
			TrackCopy (result, trackerTokenSource);
			return result;
		}
		#endregion Copy Methods

		#region Replacer Methods
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) {
			return OraEmit.Instance.CreateNoForce(
					ctx.Apply(No),
                     ctx.Apply(Force)
                    );
		}
		#endregion Replacer Methods

		#region Language Services
		/// <summary>
		/// Gets the Oracle Sql Custom Language Services.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
		#endregion Language Services

		#region Builder
		[ExcludeFromCodeCoverage]
		public new  class Builder : CompoundBuilder<OraNoForce> {
		
			/// <summary>
			/// Null means "unchanged" when the builder has an origin.
			/// </summary>
			bool? no;
			public Builder(OraNoForce origin = null)
				: base(origin){
					if(origin != null)
					{
						// This only ever stores true or leaves the field null. An origin without
						// NO therefore copies as "unchanged" rather than false.
						if (origin.No.HasValue)
							no = origin.No.HasValue;
					}
				}
			

			public override int TypeId { get { return OraConstants.NoForce; } }
			

			public bool? No {
				get { return no; }
				set {
					no = value;
					SetModified();
				}
			}
			
			protected override OraNoForce BuildImpl() {
				// With an origin, Force is always taken from it, because the builder has no setter
				// for Force.
				if(Origin != null) {
					return Origin.Copy(
							no,
							CopyTrackerToken
							);
				}
				try {
					return OraEmit.Instance.NoForce(
							no,
							Comments
					);
				}
				catch (ArgumentNullException ex) {
					// The null-member error is turned into the builder's missing-member exception
					// so that callers see which member was not set.
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion Builder
	} /*class NoForce*/



} /*namespace Miberia.Ora.Sql.Ast*/
