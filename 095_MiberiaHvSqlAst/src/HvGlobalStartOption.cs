/*
 * Defines a syntax-tree node for a start option holding a single required keyword, together with
 * its factory, serializer and builder. Public constructors validate the keyword with
 * MemberValidation and then chain to a protected constructor that stores it. Error and
 * reconstruction constructors leave it unset. The keyword is exposed as slot 0, and Copy, Replace
 * and the Builder produce new nodes through HvEmit. The Serializer writes only the keyword and
 * reads it back into the constructor with the filler argument.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;

#pragma warning disable 1591

namespace Miberia.Hv.Sql.Ast {
	/// <summary>
	/// [INAPPLICABLE]
	/// </summary>
	///<remarks>
	///  GlobalStartOption: HvGlobalStartOption = Global:SqlKeyword;
	/// </remarks>
	public class HvGlobalStartOption
		: SqlStartOption, IHvCompound
	{
#region Fields
		public readonly SqlKeyword Global;
		public const string NodeName = "GlobalStartOption";
#endregion
#region Constructors

		/// <summary>
		/// A null keyword throws ArgumentNullException naming "Global" before any field is set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvGlobalStartOption(
			SqlKeyword global)
			: this(MemberValidation(global) ? global : null, 
			       0)
		{
		}


		/// <summary>
		/// Yields true or throws, which lets it be used inside the constructor initializer's
		/// conditional.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword global)
		{
			string memberName
				= (null == global)  ? "Global" : null;
			if (null != memberName)
				throw new ArgumentNullException(memberName,
					"HvGlobalStartOption must not contain null members.");
			return true;
		}


		/// <summary>
		/// The int argument only distinguishes this overload. It assigns without validating, and it
		/// is what Serializer.CreateObject calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvGlobalStartOption(
			SqlKeyword global, int __filler)
			: base(0)
		{
			// Touches the static InitToken, which the static constructor loads from
			// HvLanguageServices.InitToken.
			GC.KeepAlive(InitToken);
			this.Global = global;
		}


		[ExcludeFromCodeCoverage]
		internal HvGlobalStartOption(
			SqlKeyword global, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(global) ? global : null)
		{
		}


		/// <summary>
		/// Stores the keyword together with a source location, with the error flag false.
		/// </summary>
		[ExcludeFromCodeCoverage, Obsolete("Do not call: reserved for reconstruction")]
		protected HvGlobalStartOption(
			ref LocationInfo locationInfo, SqlKeyword global)
			: base(ref locationInfo, false)
		{
			GC.KeepAlive(InitToken);
			this.Global = global;
		}

		[ExcludeFromCodeCoverage]
		protected HvGlobalStartOption(
		ref LocationInfo locationInfo,
		bool isError)
		: base(ref locationInfo, isError)
		{
			GC.KeepAlive(InitToken);
		}

		[ExcludeFromCodeCoverage, Obsolete("Do not call: reserved for reconstruction")]
		protected internal HvGlobalStartOption(Sequence<PlainAtom> text)
		: base(text)
		{
			GC.KeepAlive(InitToken);
		}
		/// <summary>
		/// Location-only error node, created by NodeFactory.CreateErrorNode.
		/// </summary>
		[ExcludeFromCodeCoverage, Obsolete("Do not call: reserved for reconstruction")]
		protected internal HvGlobalStartOption(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
		{
			GC.KeepAlive(InitToken);
		}

		[ExcludeFromCodeCoverage]
		protected HvGlobalStartOption(PlainAtom node)
			: base(node)
		{
			GC.KeepAlive(InitToken);
		}
#endregion
#region Properties

#endregion
#region Methods



		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return HvConstants.GlobalStartOption; }
		}



		/// <summary>
		/// Only index 0 is valid, matching SlotCount of 1; it fills the slot with Global.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			case 0: return slot.Fill(Global);
			default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }


		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<HvGlobalStartOption, Builder>
		{
			protected override HvGlobalStartOption CreateErrorNode(ref LocationInfo location)
			{
				return new HvGlobalStartOption(ref location);
			}
			protected override HvGlobalStartOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvGlobalStartOption(text);
			}

			public override Builder CreateBuilder(HvGlobalStartOption node)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// Created on the first read of Factory, then reused.
		/// </summary>
		static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<HvGlobalStartOption, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}









		/// <summary>
		/// Emits a new node with the same Global keyword and registers it via TrackCopy before
		/// returning it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public HvGlobalStartOption Copy(
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy =
				HvEmit.Instance.CreateGlobalStartOption(
					Global
				);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Rebuilds the node from the keyword after ctx.Apply has processed it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return HvEmit.Instance.CreateGlobalStartOption(
				ctx.Apply(Global)
			);
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return HvLanguageServices.Instance; }
		}
		static readonly Nil InitToken;
		static HvGlobalStartOption()
		{
			InitToken = HvLanguageServices.InitToken;
		}

#endregion
#region Serialization
		/// <summary>
		/// Value reported by Serializer.Key.
		/// </summary>
		const long uniqueKey = 639276723729575549L;

		[Export(typeof(ISerializerDelegate))] [ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<HvGlobalStartOption>
		{
			public override long Key { get { return HvGlobalStartOption.uniqueKey; } }

			protected override void WriteChildren(HvGlobalStartOption node, SerializerContext ctx)
			{
				ctx.Write(node.Global);
			}

			/// <summary>
			/// Reads the single child written by WriteChildren and casts it to SqlKeyword.
			/// </summary>
			protected override HvGlobalStartOption CreateObject
				(SerializerContext ctx)
			{
				return new HvGlobalStartOption((SqlKeyword) ctx.Read(), 0);
			}

		}

#endregion

		[ExcludeFromCodeCoverage]
		public class Builder
			: CompoundBuilder<HvGlobalStartOption>
		{
			/// <summary>
			/// Keeps only the origin; this builder stores no member values of its own.
			/// </summary>
			public Builder(
				HvGlobalStartOption origin = null
			) 
				: base(origin)
			{
			}

			public override int TypeId
			{
				get { return HvConstants.GlobalStartOption; }
			}

			/// <summary>
			/// With an origin, the build is a tracked Copy using CopyTrackerToken. Otherwise HvEmit
			/// builds the node, and an ArgumentNullException is rethrown through
			/// GetMissingMemberException.
			/// </summary>
			protected override HvGlobalStartOption BuildImpl()
			{
				if (Origin != null)
					return this.Origin.Copy(
						CopyTrackerToken);
				try
				{
					return HvEmit.Instance.GlobalStartOption(
						Comments
					);
				}
				catch (System.ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
