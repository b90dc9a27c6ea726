using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// DatabaseTriggerEvent node
	/// <remarks>
	/// Snr definition: DatabaseTriggerEvent: DatabaseEvent ;
	/// </remarks>
	/// </summary>
	public class OraDatabaseTriggerEvent : SqlTriggerEvent
	{
		public readonly OraDatabaseEventKeyword DatabaseEvent;

		public new const string NodeName = "DatabaseTriggerEvent";

		private static readonly Nil InitToken;

		private static NodeFactory factory;

		private const long uniqueKey = 639276723778955432L;

		[ExcludeFromCodeCoverage]
		internal OraDatabaseTriggerEvent(OraDatabaseEventKeyword databaseEvent) : this(
			MemberValidation(databaseEvent) ? databaseEvent : null, 0
		)
		{ }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraDatabaseEventKeyword databaseEvent)
		{
			string nullInvalid = 
				databaseEvent == null ? "DatabaseEvent" : null;
			if (nullInvalid != null) {
				throw new ArgumentNullException(nullInvalid, "OraDatabaseTriggerEvent must not contain null members.");
			}

			return true;
		}

		[ExcludeFromCodeCoverage]
		protected OraDatabaseTriggerEvent(OraDatabaseEventKeyword databaseEvent, int __filler) : base(0)
		{
			_ = InitToken;

			DatabaseEvent = databaseEvent;
		}

		[ExcludeFromCodeCoverage]
		internal OraDatabaseTriggerEvent(
			OraDatabaseEventKeyword databaseEvent,
			ref LocationInfo locationInfo
		) : this(ref locationInfo,
			MemberValidation(databaseEvent) ? databaseEvent : null
		)
		{ }

		[ExcludeFromCodeCoverage]
		protected OraDatabaseTriggerEvent(
			ref LocationInfo locationInfo,
			OraDatabaseEventKeyword databaseEvent
		) : base(ref locationInfo, false)
		{
			_ = InitToken;

			DatabaseEvent = databaseEvent;
		}

		[ExcludeFromCodeCoverage]
		protected OraDatabaseTriggerEvent(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal OraDatabaseTriggerEvent(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal OraDatabaseTriggerEvent(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected OraDatabaseTriggerEvent(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.DatabaseTriggerEvent;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index) {
				case 0: return slot.Fill(DatabaseEvent);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public new static Factory<OraDatabaseTriggerEvent, Builder> Factory
		{
			get
			{
				return factory != null ? factory : (factory = new NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		public OraDatabaseTriggerEvent Copy(
			OraDatabaseEventKeyword databaseEvent = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			var o = OraEmit.Instance.CreateDatabaseTriggerEvent((databaseEvent == null) ? DatabaseEvent : databaseEvent);
			TrackCopy(o, trackerTokenSource);
			return o;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) =>
			OraEmit.Instance.CreateDatabaseTriggerEvent(
				ctx.Apply(DatabaseEvent));

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => OraLanguageServices.Instance;

		static OraDatabaseTriggerEvent()
		{
			OraDatabaseTriggerEvent.InitToken = OraLanguageServices.InitToken;
		}

		#region Nested types

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraDatabaseTriggerEvent, Builder>
		{
			protected override OraDatabaseTriggerEvent CreateErrorNode(ref LocationInfo location)
				=> new OraDatabaseTriggerEvent(ref location);
			protected override OraDatabaseTriggerEvent CreateErrorNode(Sequence<PlainAtom> text)
				=> new OraDatabaseTriggerEvent(text);
			public override Builder CreateBuilder(OraDatabaseTriggerEvent node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
#pragma warning disable 1591
		internal class Serializer : CompoundSerializer<OraDatabaseTriggerEvent>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraDatabaseTriggerEvent node, SerializerContext ctx)
			{
				ctx.Write(node.DatabaseEvent);
			}

			protected override OraDatabaseTriggerEvent CreateObject(SerializerContext ctx)
			{
				return new OraDatabaseTriggerEvent(
					(OraDatabaseEventKeyword)ctx.Read(),
					0);
			}
		}
#pragma warning restore 1591

		/// <summary>
		/// Builder for the DatabaseTriggerEvent node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OraDatabaseTriggerEvent>
		{
			private OraDatabaseEventKeyword databaseEvent;

			public Builder(OraDatabaseTriggerEvent origin = null) : base(origin)
			{
				if (origin != null) {
					databaseEvent = origin.DatabaseEvent;
				}
			}

			public override int TypeId => OraConstants.DatabaseTriggerEvent;
			public OraDatabaseEventKeyword DatabaseEvent
			{
				get { return databaseEvent; }
				set {
					if (Origin == null && value == null) {
						throw new ArgumentNullException("value", "DatabaseEvent value can't be null.");
					}

					databaseEvent = value;
					SetModified();
				}
			}

			protected override OraDatabaseTriggerEvent BuildImpl()
			{
				if (Origin != null) {
					return Origin.Copy(
						databaseEvent: databaseEvent,
						trackerTokenSource: CopyTrackerToken);
				} else {
					try {
						return OraEmit.Instance.DatabaseTriggerEvent(
							databaseEvent: databaseEvent);
					} catch (ArgumentNullException ex) {
						throw GetMissingMemberException(ex);
					}
				}
			}
		}

		#endregion
	}
}
