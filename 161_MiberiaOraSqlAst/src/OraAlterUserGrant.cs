/*
 * Models an Oracle grant made of the keywords Alter and User as an immutable tree node, and
 * provides what the AST framework needs to walk, copy, rebuild, serialize and build it.
 * Constructors that take both keywords run MemberValidation first, so a null member is rejected
 * before any field is set. The serializer uses the unchecked filler constructor instead. The order
 * Alter then User is shared by GetSlot, Copy, Replace and the serializer's write and read, so a
 * new member must be placed at the same position in all of them.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;


//Auto generated code
namespace Miberia.Ora.Sql.Ast
{
	public class OraAlterUserGrant : OraCompound, ISqlGrant
	{
		public readonly SqlKeyword Alter;
		public readonly SqlKeyword User;
		public const string NodeName = "AlterUserGrant";
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key; it is the value that ties serialized data to this node type.
		/// </summary>
		const long uniqueKey = 639276723779173065L;

		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always passes alter
		/// through unchanged and the filler constructor only runs with both members non-null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraAlterUserGrant(SqlKeyword alter, SqlKeyword user) : this(MemberValidation(alter, user) ? alter : null, user, 0) {}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword alter, SqlKeyword user)
		{
			// Checks members in declaration order and names only the first null one. With alter
			// set and user null the result is "User"; with both null it is "Alter".
			var localVariable = alter == null ? "Alter" : user == null ? "User" : null;
			if (localVariable != null)
			{
				throw new ArgumentNullException(localVariable, "OraAlterUserGrant must not contain null members.");
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// The int parameter exists only to make this signature differ from the validating
		/// constructor. It skips the null check, so Serializer.CreateObject can rebuild a node from
		/// whatever it reads.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraAlterUserGrant(
			SqlKeyword alter, 
			SqlKeyword user,
			int __filler) : base(0)
		{
			Alter = alter;
			User = user;
		}

		/// <summary>
		/// Validates like the constructor above, but also records the source location. The base
		/// call passes isError as false, marking a normal node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraAlterUserGrant(SqlKeyword alter, SqlKeyword user, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(alter, user) ? alter : null, user) {}

		[ExcludeFromCodeCoverage]
		protected OraAlterUserGrant(
			ref LocationInfo locationInfo,
			SqlKeyword alter, 
			SqlKeyword user) : base(ref locationInfo, false)
		{
			Alter = alter;
			User = user;
		}

		[ExcludeFromCodeCoverage]
		protected OraAlterUserGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		/// <summary>
		/// Builds an error node from raw text, leaving Alter and User null; NodeFactory uses it for
		/// CreateErrorNode.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraAlterUserGrant(Sequence<PlainAtom> text) : base(text){}

		/// <summary>
		/// Error node at a location: isError is passed as true and both members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraAlterUserGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected OraAlterUserGrant(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.AlterUserGrant;

		/// <summary>
		/// Maps child positions to members, 0 for Alter and 1 for User, and returns whatever
		/// slot.Fill returns. Any other index throws, so the accepted range must agree with
		/// SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) 
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Alter);
				case 1:
					return slot.Fill(User);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;


		/// <summary>
		/// The NodeFactory is created on first access and the same instance is returned afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraAlterUserGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Emits a new node holding the same Alter and User references, then hands it to TrackCopy
		/// with the optional token source before returning it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraAlterUserGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraAlterUserGrant newNode = OraEmit.Instance.CreateAlterUserGrant(Alter, User);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Each child is passed through ctx.Apply as its own type and a new node is emitted from
		/// the results, so this node itself is left as it was.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateAlterUserGrant(ctx.Apply<SqlKeyword>(Alter), ctx.Apply<SqlKeyword>(User));

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraAlterUserGrant, Builder>
		{
			protected override OraAlterUserGrant CreateErrorNode(ref LocationInfo location) => new OraAlterUserGrant(ref location);
		
			protected override OraAlterUserGrant CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text) => new OraAlterUserGrant(text);
			
			public override Builder CreateBuilder(OraAlterUserGrant node) => new Builder(node);
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate, so composition can find it without a
		/// direct reference.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraAlterUserGrant>
		{
			public override long Key => OraAlterUserGrant.uniqueKey;
			protected override void WriteChildren(OraAlterUserGrant node, SerializerContext ctx) 
			{
				ctx.Write(node.Alter);
				ctx.Write(node.User);
			}
		
			/// <summary>
			/// C# evaluates arguments left to right, so the first Read fills Alter and the second
			/// fills User, matching WriteChildren. Reordering either side would swap the members
			/// when reading back.
			/// </summary>
			protected override OraAlterUserGrant CreateObject(SerializerContext ctx) => new OraAlterUserGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraAlterUserGrant> 
		{
			public Builder(OraAlterUserGrant origin = null) : base(origin) {}

			public override int TypeId => OraConstants.AlterUserGrant;

			/// <summary>
			/// A builder made from an existing node returns a copy carrying CopyTrackerToken.
			/// Otherwise it emits a fresh node with the collected Comments.
			/// </summary>
			protected override OraAlterUserGrant BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.AlterUserGrant(Comments);
				}
				catch (ArgumentNullException ane)
				{
					throw GetMissingMemberException(ane);
				}
			}
		}

	}
}
