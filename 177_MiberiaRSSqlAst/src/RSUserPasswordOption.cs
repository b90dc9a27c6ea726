/*
 * Models a user option that pairs a PgKeyword, stored in Password, with a two-way choice in
 * DisableOrLiteral holding either an RSKeyword or a SqlLiteralExpr. Nodes are immutable. The
 * validating internal constructors reject a null Password or a choice whose Value is null, while
 * the protected overloads store what they receive. Copy and Replace route through RSEmit.Instance,
 * and the nested Serializer writes the keyword as a node and the choice through its own Serialize
 * and Read methods. The Builder holds only the choice, either as a plain value or as a lazily
 * created ChoiceBuilder, and the builder form wins when a node is built.
 */
namespace Miberia.RS.Sql.Ast;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

public partial class RSUserPasswordOption : RSCompound
{
	/// <summary>
	/// Cached factory, created on the first read of the Factory property.
	/// </summary>
	private static RSUserPasswordOption.NodeFactory factory;

	#region Constructors and factories.
	/// <summary>
	///  Initializes a new instance of the <see cref="RSUserPasswordOption"/> class.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal RSUserPasswordOption(Miberia.Pg.Sql.Ast.PgKeyword password, Choice<RSKeyword, SqlLiteralExpr> disableOrLiteral) : this(MemberValidation(password, disableOrLiteral) ? password : null, disableOrLiteral, 0)
	{
	}
	/// <summary>
	/// Checks Password first, then the choice's Value. The first failure throws
	/// ArgumentNullException with that member's name; otherwise the method returns true, so the
	/// calling constructor always forwards password. Example: a non-null password with a choice
	/// whose Value is null throws naming "DisableOrLiteral".
	/// </summary>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(Miberia.Pg.Sql.Ast.PgKeyword password, Choice<RSKeyword, SqlLiteralExpr> disableOrLiteral)
	{
		var argName = password == null ? nameof(Password) : disableOrLiteral.Value == null ? nameof(DisableOrLiteral) : null;
		if(argName != null)
		{
			throw new ArgumentNullException(argName, "RSUserPasswordOption must not contain null members.");
		}
		else
		{
			return true;
		}
	}
	/// <summary>
	/// Constructor that does no checking. The int argument only distinguishes it from the
	/// validating overload, and the serializer relies on it to rebuild nodes.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected RSUserPasswordOption(Miberia.Pg.Sql.Ast.PgKeyword password, Choice<RSKeyword, SqlLiteralExpr> disableOrLiteral, int __filler) : base(0)
	{
		this.Password = password;
		this.DisableOrLiteral = disableOrLiteral;
	}
	[ExcludeFromCodeCoverage]
	internal RSUserPasswordOption(Miberia.Pg.Sql.Ast.PgKeyword password, Choice<RSKeyword, SqlLiteralExpr> disableOrLiteral, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(password, disableOrLiteral) ? password : null, disableOrLiteral)
	{
	}
	[ExcludeFromCodeCoverage]
	protected RSUserPasswordOption(ref LocationInfo locationInfo, Miberia.Pg.Sql.Ast.PgKeyword password, Choice<RSKeyword, SqlLiteralExpr> disableOrLiteral) : base(ref locationInfo, false)
	{
		this.Password = password;
		this.DisableOrLiteral = disableOrLiteral;
	}
	/// <summary>
	/// Stores no children; the caller decides the base error flag.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected RSUserPasswordOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
	}
	[ExcludeFromCodeCoverage]
	protected internal RSUserPasswordOption(Sequence<PlainAtom> text) : base(text)
	{
	}
	/// <summary>
	/// Error-node constructor used by NodeFactory for a location, passing true as the base error
	/// flag.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal RSUserPasswordOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{
	}
	[ExcludeFromCodeCoverage]
	protected RSUserPasswordOption(PlainAtom node) : base(node)
	{
	}
	[ExcludeFromCodeCoverage]
	protected override int AstType => RSConstants.UserPasswordOption;
	/// <summary>
	/// Slot 0 is Password. Slot 1 is filled by the choice through its own Fill, so it receives
	/// whichever alternative the choice holds. Other indexes throw ArgumentException.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		return index switch
		{
			0 => slot.Fill(Password),
			1 => DisableOrLiteral.Fill(ref slot),
			_ => throw new ArgumentException("Index out of bounds")
		};
	}
	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 2;
	[ExcludeFromCodeCoverage]
	public static new Factory<RSUserPasswordOption, RSUserPasswordOption.Builder> Factory => factory ?? (factory = new NodeFactory());
	/// <summary>
	/// Password is always kept from this node. A disableOrLiteral argument whose Kind equals
	/// default counts as not given, and the current choice is reused. Example: Copy() keeps both
	/// children, while Copy(newChoice) with a non-default Kind replaces only the choice. The result
	/// is then registered with TrackCopy.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public RSUserPasswordOption Copy(Choice<RSKeyword, SqlLiteralExpr> disableOrLiteral = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var result = RSEmit.Instance.CreateUserPasswordOption(this.Password, disableOrLiteral.Kind == default ? this.DisableOrLiteral : disableOrLiteral);
		TrackCopy(result, trackerTokenSource);
		return result;
	}
	#endregion Constructors and factories.
	#region Replacer.
	/// <summary>
	/// Applies ctx to the keyword and to the choice as a whole, then emits a new node from the
	/// results.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		var result = RSEmit.Instance.CreateUserPasswordOption(ctx.Apply(this.Password), ctx.Apply(this.DisableOrLiteral));
		return result;
	}
	#endregion Replacer.
	/// <summary>
	///  Represents a RSUserPasswordOption on the navigation structure.
	/// </summary>
	public const string NodeName = "UserPasswordOption";
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<RSUserPasswordOption, RSUserPasswordOption.Builder>
	{
		protected override RSUserPasswordOption CreateErrorNode(ref LocationInfo location)
		{
			return new RSUserPasswordOption(ref location);
		}

		protected override RSUserPasswordOption CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new RSUserPasswordOption(text);
		}

		public override RSUserPasswordOption.Builder CreateBuilder(RSUserPasswordOption node)
		{
			return new RSUserPasswordOption.Builder(node);
		}
	}
	#region Serialization.
	/// <summary>
	///  Performs the write operation for the RSUserPasswordOption type.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<RSUserPasswordOption>
	{
		public override long Key => uniqueKey;
		/// <summary>
		/// Password goes through ctx.Write while the choice serializes itself; CreateObject reads
		/// them back in this same order.
		/// </summary>
		protected override void WriteChildren(RSUserPasswordOption node, SerializerContext ctx)
		{
			ctx.Write(node.Password);
			node.DisableOrLiteral.Serialize(ctx);
		}

		/// <summary>
		/// Reads the keyword, then the choice through Choice.Read, and builds with the unchecked
		/// constructor.
		/// </summary>
		protected override RSUserPasswordOption CreateObject(SerializerContext ctx)
		{
			var a0 = (Miberia.Pg.Sql.Ast.PgKeyword)ctx.Read();
			var a1 = Choice<RSKeyword, SqlLiteralExpr>.Read(ctx);
			return new RSUserPasswordOption(a0, a1, 0);
		}
	}
	#endregion Serialization.
	#region Builder.
	/// <summary>
	///  Builder class for the <see cref="RSUserPasswordOption"/> compound node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<RSUserPasswordOption>
	{
		/// <summary>
		///  Initializes a new instance of the <see cref="RSUserPasswordOption.Builder"/> class.
		/// </summary>
		public Builder(RSUserPasswordOption origin = null) : base(origin)
		{
			// Seeds the stored choice from the origin so that DisableOrLiteral and
			// DisableOrLiteralBuilder start from the existing value.
			if(origin != null)
			{
				this.disableOrLiteral = origin.DisableOrLiteral;
			}
		}
		public override int TypeId => RSConstants.UserPasswordOption;
		/// <summary>
		/// Created on first access from the current stored choice; once it exists, BuildImpl uses
		/// its output instead of the stored value.
		/// </summary>
		public ChoiceBuilder<RSKeyword, SqlLiteralExpr> DisableOrLiteralBuilder => disableOrLiteralBuilder ?? (disableOrLiteralBuilder = CreateChoiceBuilder(disableOrLiteral));
		public Choice<RSKeyword, SqlLiteralExpr> DisableOrLiteral
		{
			get => disableOrLiteral;
			// Null values are refused only when the builder has no origin. Setting a value marks
			// the builder modified and drops any ChoiceBuilder, so a later DisableOrLiteralBuilder
			// read starts from the new value instead of earlier edits.
			set
			{
				if(this.Origin == null && value.Value == null)
				{
					throw new ArgumentNullException(nameof(value), $"{nameof(this.DisableOrLiteral)} value can't be null.");
				}
				this.disableOrLiteral = value;
				SetModified();
				this.disableOrLiteralBuilder = null;
			}
		}
		/// <summary>
		/// Both branches build the ChoiceBuilder when one exists and write its result back into
		/// disableOrLiteral, so the field holds what was built. With an origin, the result is a
		/// tracked copy carrying that choice. Otherwise RSEmit.Instance.UserPasswordOption receives
		/// the choice and Comments, and any ArgumentNullException it raises is rethrown as the
		/// exception GetMissingMemberException returns.
		/// </summary>
		protected override RSUserPasswordOption BuildImpl()
		{
			if(this.Origin != null)
			{
				var origin = this.Origin;
				return origin.Copy(this.disableOrLiteralBuilder != null ? disableOrLiteral = this.disableOrLiteralBuilder.Build() : this.disableOrLiteral, CopyTrackerToken);
			}
			try
			{
				var result = RSEmit.Instance.UserPasswordOption(this.disableOrLiteralBuilder != null ? disableOrLiteral = this.disableOrLiteralBuilder.Build() : this.disableOrLiteral, Comments);
				return result;
			}
			catch(ArgumentNullException argNull)
			{
				throw GetMissingMemberException(argNull);
			}
		}
		/// <summary>
		/// Current choice value, replaced by the setter or by the output of disableOrLiteralBuilder
		/// during BuildImpl.
		/// </summary>
		private Choice<RSKeyword, SqlLiteralExpr> disableOrLiteral;
		private ChoiceBuilder<RSKeyword, SqlLiteralExpr> disableOrLiteralBuilder;
	}
	#endregion Builder.
	/// <summary>
	/// Returned by Serializer.Key to identify this node type's serializer.
	/// </summary>
	private const long uniqueKey = 639276723832839585L;
}
