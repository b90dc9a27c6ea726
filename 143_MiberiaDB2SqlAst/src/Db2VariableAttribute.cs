/*
 * Defines two immutable DB2 SQL syntax-tree nodes: a variable followed by a sequence of attribute
 * accesses, and an XMLEXISTS call made of a keyword, parentheses, an inner expression and an
 * optional passing clause. Each node keeps its children in readonly fields and exposes them by
 * index through GetSlot and SlotCount. Copy and Replace build new nodes through Db2Emit instead of
 * changing the node. The nested Serializer writes children in slot order and reads them back in
 * that order through the unvalidated constructor. The nested Builder holds editable members and
 * builds either a copy of its origin or a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.DB2.Sql.Ast
{
	public partial class Db2VariableAttribute: SqlExpr, IDb2Ast, ILocatable
	{
		
		/// <summary>
		/// Slot 0; the internal constructors reject null through MemberValidation.
		/// </summary>
		public readonly SqlIdent VariableName;
		
		/// <summary>
		/// Slot 1; it must be non-null when built through the internal constructors, and it is
		/// serialized after VariableName.
		/// </summary>
		public readonly Sequence<Db2AttributeAccess> Attributes;
		
		public const string NodeName = "VariableAttribute";
		
		/// <summary>
		/// The initializer reads Db2LanguageServices.InitToken, so initializing this type also
		/// touches Db2LanguageServices; every constructor then reads this field into a discard.
		/// </summary>
		private static readonly Nil InitToken = Db2LanguageServices.InitToken;
		
		/// <summary>
		/// Stays null until the Factory getter first creates it.
		/// </summary>
		private static NodeFactory factory = null;
		
		/// <summary>
		/// Serializer reports this value as its Key.
		/// </summary>
		private const long uniqueKey = 639276723740569309L;
		
		protected override Precedence Precedence { get { return Precedence.Unary; } }
		
		/// <summary>
		/// C# allows no statements before this(...), so validation runs inside the argument; the
		/// ternary always yields variableName, because MemberValidation either throws or returns
		/// true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2VariableAttribute(SqlIdent variableName, Sequence<Db2AttributeAccess> attributes)
			: this((MemberValidation(variableName, attributes) ? variableName : null), attributes, 0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlIdent variableName, Sequence<Db2AttributeAccess> attributes)
		{
			// Reports only the first null member, in declaration order; if both are null, the
			// exception names "VariableName".
			string nullOrEmptyName = (variableName == null) ? "VariableName" : ((attributes == null) ? "Attributes" : null);
			if ((nullOrEmptyName != null))
			{
				throw new System.ArgumentNullException(nullOrEmptyName, String.Format("{0} must not contain null members.", "Db2VariableAttribute"));
			}
			return true;
		}
		
		/// <summary>
		/// Does no validation and is used by Serializer.CreateObject; __filler exists only to make
		/// this signature differ from the internal two-argument constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2VariableAttribute(SqlIdent variableName, Sequence<Db2AttributeAccess> attributes, int __filler)
			: base(0)
		{
			_ = InitToken;
			VariableName = variableName;
			Attributes = attributes;
		}
		
		/// <summary>
		/// Validates the same way as the unlocated constructor, then passes the location to the
		/// base with isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2VariableAttribute(SqlIdent variableName, Sequence<Db2AttributeAccess> attributes, ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(variableName, attributes) ? variableName : null), attributes)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected Db2VariableAttribute(ref LocationInfo locationInfo, SqlIdent variableName, Sequence<Db2AttributeAccess> attributes)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			VariableName = variableName;
			Attributes = attributes;
		}
		
		/// <summary>
		/// Sets no members, so VariableName and Attributes stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2VariableAttribute(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		
		/// <summary>
		/// Error node built from raw atoms; NodeFactory uses it, and the members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2VariableAttribute(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		
		/// <summary>
		/// Error node at a location, passing isError true; NodeFactory uses it, and the members
		/// stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2VariableAttribute(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected Db2VariableAttribute(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}
		protected override int AstType { [ExcludeFromCodeCoverage]get { return Db2Constants.VariableAttribute; } }
		
		/// <summary>
		/// The index order here must match SlotCount and the order the Serializer writes; a
		/// sequence child fills the slot through its own Fill method.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(VariableName);
			}
			if (index == 1)
			{
				return Attributes.Fill(ref slot);
			}
			throw new System.ArgumentException("Index out of bounds");
		}
		protected override int SlotCount { [ExcludeFromCodeCoverage]get { return 2; } }
		
		/// <summary>
		/// The new modifier hides the base class's static Factory, so callers get a factory typed
		/// for this node and its Builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<Db2VariableAttribute, Db2VariableAttribute.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		/// <summary>
		/// A null argument means keep the current member, so Copy cannot clear a member; the copy
		/// is linked to this node through TrackCopy, using the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2VariableAttribute Copy(SqlIdent variableName = null, Sequence<Db2AttributeAccess> attributes = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = Db2Emit.Instance.CreateVariableAttribute((variableName == null) ? VariableName : variableName, (attributes == null) ? Attributes : attributes);
            this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		/// <summary>
		/// Applies the replacer to each child and builds a new node from the results; this node is
		/// left unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateVariableAttribute(ctx.Apply(VariableName), ctx.Apply(Attributes));
		}
		
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2VariableAttribute, Db2VariableAttribute.Builder>
		{
			protected override Db2VariableAttribute CreateErrorNode(ref LocationInfo location)
			{
				return new Db2VariableAttribute(ref location);
			}
			
			protected override Db2VariableAttribute CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2VariableAttribute(text);
			}
			
			public override Builder CreateBuilder(Db2VariableAttribute node)
			{
				return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2VariableAttribute>
		{
			public override long Key { get { return uniqueKey; } }
			
			/// <summary>
			/// The write order must match the read order in CreateObject, or children would be cast
			/// to the wrong types.
			/// </summary>
			protected override void WriteChildren(Db2VariableAttribute node, SerializerContext ctx)
			{
				ctx.Write(node.VariableName);
				node.Attributes.Serialize(ctx);
			}
			
			protected override Db2VariableAttribute CreateObject(SerializerContext ctx)
			{
				// Goes through the unvalidated constructor, so deserialized nodes skip
				// MemberValidation.
				return new Db2VariableAttribute((SqlIdent)ctx.Read(), Sequence<Db2AttributeAccess>.Read(ctx), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2VariableAttribute>
		{
			private SqlIdent variableName;
			
			private Sequence<Db2AttributeAccess> attributes;
			
			private SequenceBuilder<Db2AttributeAccess> attributesBuilder;
			
			/// <summary>
			/// Starts from the origin's members; attributesBuilder stays null until
			/// AttributesBuilder is read.
			/// </summary>
			public Builder(Db2VariableAttribute origin = null)
				: base(origin)
			{
				if ((origin != null))
				{
					variableName = origin.VariableName;
					attributes = origin.Attributes;
				}
			}
			public override int TypeId { [ExcludeFromCodeCoverage]get { return Db2Constants.VariableAttribute; } }
			
			public SqlIdent VariableName
			{
				get
				{
					return variableName;
				}
				set
				{
					// Null is allowed only when editing an origin, because BuildImpl passes null
					// to Copy, which then keeps the origin's value; without an origin, null is
					// rejected here.
					if (((Origin == null) && (value == null)))
					{
						throw new System.ArgumentNullException("value", "VariableName value can't be null.");
					}
					variableName = value;
					SetModified();
				}
			}
			
			public SequenceBuilder<Db2AttributeAccess> AttributesBuilder
			{
				get
				{
					// Created on first read from the current attributes; once it exists, BuildImpl
					// uses what it builds in place of the attributes field.
					return attributesBuilder ?? (attributesBuilder = CreateSequenceBuilder(attributes));
				}
			}
			
			public Sequence<Db2AttributeAccess> Attributes
			{
				get
				{
					return attributes;
				}
				set
				{
					// The assigned sequence is stored, the builder is marked modified, and any
					// sequence builder is dropped, so the assigned value wins in BuildImpl.
					attributes = value;
					SetModified();
					attributesBuilder = null;
				}
			}
			
			protected override Db2VariableAttribute BuildImpl()
			{
				// With an origin, the build is a Copy: a null variableName keeps the origin's, and
				// attributes is used when there is no sequence builder or its Build returns null.
				if ((Origin != null))
				{
					return Origin.Copy(variableName, ((attributesBuilder == null) ? null : ((IBuilder<Sequence<Db2AttributeAccess>>) (attributesBuilder)).Build()) ?? attributes, CopyTrackerToken);
				}
				try
				{
					// Without an origin, Db2Emit.VariableAttribute creates the node; an
					// ArgumentNullException for an unset member is rethrown as the exception
					// GetMissingMemberException builds.
					return Db2Emit.Instance.VariableAttribute(variableName, ((attributesBuilder == null) ? null : ((IBuilder<Sequence<Db2AttributeAccess>>) (attributesBuilder)).Build()) ?? attributes);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
	
	
	public partial class Db2XmlExistsFunction: SqlExpr, IDb2Ast, ILocatable
	{
		
		/// <summary>
		/// Slot 0, the keyword token.
		/// </summary>
		public readonly Db2Keyword XMLEXISTS;
		
		public readonly SqlPunctuator Lpar;
		
		/// <summary>
		/// Slot 2, the expression between the parentheses.
		/// </summary>
		public readonly SqlExpr JsonExpr;
		
		/// <summary>
		/// Slot 3; it may be empty, and MemberValidation does not check it.
		/// </summary>
		public readonly Option<Db2XmlExistsPassing> PassingNode;
		
		public readonly SqlPunctuator Rpar;
		
		public const string NodeName = "XmlExistsFunction";
		
		private static readonly Nil InitToken = Db2LanguageServices.InitToken;
		
		private static NodeFactory factory = null;
		
		private const long uniqueKey = 639276723740572066L;
		
		protected override Precedence Precedence { get { return Precedence.Unary; } }
		
		/// <summary>
		/// Validates the four required members; passingNode is not checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2XmlExistsFunction(Db2Keyword xMLEXISTS, SqlPunctuator lpar, SqlExpr jsonExpr, Option<Db2XmlExistsPassing> passingNode, SqlPunctuator rpar)
			: this((MemberValidation(xMLEXISTS, lpar, jsonExpr, rpar) ? xMLEXISTS : null), lpar, jsonExpr, passingNode, rpar, 0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2Keyword xMLEXISTS, SqlPunctuator lpar, SqlExpr jsonExpr, SqlPunctuator rpar)
		{
			// Checks in slot order; for example, if lpar and rpar are both null, the exception
			// names "Lpar".
			string nullOrEmptyName = (xMLEXISTS == null) ? "XMLEXISTS" : ((lpar == null) ? "Lpar" : ((jsonExpr == null) ? "JsonExpr" : ((rpar == null) ? "Rpar" : null)));
			if ((nullOrEmptyName != null))
			{
				throw new System.ArgumentNullException(nullOrEmptyName, String.Format("{0} must not contain null members.", "Db2XmlExistsFunction"));
			}
			return true;
		}
		
		[ExcludeFromCodeCoverage]
		protected Db2XmlExistsFunction(Db2Keyword xMLEXISTS, SqlPunctuator lpar, SqlExpr jsonExpr, Option<Db2XmlExistsPassing> passingNode, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			_ = InitToken;
			XMLEXISTS = xMLEXISTS;
			Lpar = lpar;
			JsonExpr = jsonExpr;
			PassingNode = passingNode;
			Rpar = rpar;
		}
		
		[ExcludeFromCodeCoverage]
		internal Db2XmlExistsFunction(Db2Keyword xMLEXISTS, SqlPunctuator lpar, SqlExpr jsonExpr, Option<Db2XmlExistsPassing> passingNode, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(xMLEXISTS, lpar, jsonExpr, rpar) ? xMLEXISTS : null), lpar, jsonExpr, passingNode, rpar)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected Db2XmlExistsFunction(ref LocationInfo locationInfo, Db2Keyword xMLEXISTS, SqlPunctuator lpar, SqlExpr jsonExpr, Option<Db2XmlExistsPassing> passingNode, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			XMLEXISTS = xMLEXISTS;
			Lpar = lpar;
			JsonExpr = jsonExpr;
			PassingNode = passingNode;
			Rpar = rpar;
		}
		
		[ExcludeFromCodeCoverage]
		protected Db2XmlExistsFunction(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected internal Db2XmlExistsFunction(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected internal Db2XmlExistsFunction(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected Db2XmlExistsFunction(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}
		protected override int AstType { [ExcludeFromCodeCoverage]get { return Db2Constants.XmlExistsFunction; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes 0 to 4 follow the field order; index 3 is filled through the Option's own
			// Fill.
			switch (index)
			{
				case 0: return slot.Fill(XMLEXISTS);
				case 1: return slot.Fill(Lpar);
				case 2: return slot.Fill(JsonExpr);
				case 3: return PassingNode.Fill(ref slot);
				case 4: return slot.Fill(Rpar);
			}
			throw new System.ArgumentException("Index out of bounds");
		}
		protected override int SlotCount { [ExcludeFromCodeCoverage]get { return 5; } }
		
		[ExcludeFromCodeCoverage]
		public static new Factory<Db2XmlExistsFunction, Db2XmlExistsFunction.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		/// <summary>
		/// Only the inner expression and the passing clause can be replaced, and the keyword and
		/// parentheses are always reused. A null jsonExpr keeps the current one. The passing
		/// argument is a nullable Option, so leaving it unset keeps PassingNode, while passing an
		/// Option replaces it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2XmlExistsFunction Copy(SqlExpr jsonExpr = null, Option<Db2XmlExistsPassing>? passingNode = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = Db2Emit.Instance.CreateXmlExistsFunction(XMLEXISTS, Lpar, (jsonExpr == null) ? JsonExpr : jsonExpr, passingNode.HasValue ? passingNode.Value : PassingNode, Rpar);
            this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// All five children go through the replacer, including the tokens that Copy cannot
			// change.
			return Db2Emit.Instance.CreateXmlExistsFunction(ctx.Apply(XMLEXISTS), ctx.Apply(Lpar), ctx.Apply(JsonExpr), ctx.Apply(PassingNode), ctx.Apply(Rpar));
		}
		
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2XmlExistsFunction, Db2XmlExistsFunction.Builder>
		{
			protected override Db2XmlExistsFunction CreateErrorNode(ref LocationInfo location)
			{
				return new Db2XmlExistsFunction(ref location);
			}
			
			protected override Db2XmlExistsFunction CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2XmlExistsFunction(text);
			}
			
			public override Builder CreateBuilder(Db2XmlExistsFunction node)
			{
				return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2XmlExistsFunction>
		{
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(Db2XmlExistsFunction node, SerializerContext ctx)
			{
				ctx.Write(node.XMLEXISTS);
				ctx.Write(node.Lpar);
				ctx.Write(node.JsonExpr);
				// The optional child is written through Option's Serialize, and Option.Read in
				// CreateObject reads it back at the same position.
				node.PassingNode.Serialize(ctx);
				ctx.Write(node.Rpar);
			}
			
			protected override Db2XmlExistsFunction CreateObject(SerializerContext ctx)
			{
				// Reads in write order through the unvalidated constructor.
				return new Db2XmlExistsFunction((Db2Keyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), Option<Db2XmlExistsPassing>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2XmlExistsFunction>
		{
			/// <summary>
			/// Each Member holds a plain value and, optionally, a builder for that child; BuildImpl
			/// reads both.
			/// </summary>
			private BaseBuilder.Member<SqlExpr> jsonExpr;
			
			private BaseBuilder.Member<Db2XmlExistsPassing> passingNode;
			
			public Builder(Db2XmlExistsFunction origin = null)
				: base(origin)
			{
				// The passing value is copied only when the origin has one; otherwise the member
				// stays unset.
				if ((origin != null))
				{
					jsonExpr.Value = origin.JsonExpr;
					if (origin.PassingNode.HasValue)
					{
						passingNode.Value = origin.PassingNode.Value;
					}
				}
			}
			public override int TypeId { [ExcludeFromCodeCoverage]get { return Db2Constants.XmlExistsFunction; } }
			
			public SqlExpr JsonExpr
			{
				get
				{
					return jsonExpr.Value;
				}
				set
				{
					// Null is rejected here even when editing an origin.
					jsonExpr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "JsonExpr value can't be null."), this);
				}
			}
			
			public TBuilder GetJsonExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Returns a builder for the inner expression, produced by the given factory and
				// stored in the jsonExpr member.
				return ((IBaseBuilder)(this)).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref jsonExpr);
			}
			
			public void SetJsonExprBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				jsonExpr.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlExpr> GetJsonExprSlot()
			{
				// The proxy reaches the member through a ref-returning lambda, so it can change
				// the builder's own field rather than a copy of it.
				return CreateMemberProxy<Db2XmlExistsFunction.Builder, SqlExpr>(this, builder => ref builder.jsonExpr);
			}
			
			public Db2XmlExistsPassing PassingNode
			{
				get
				{
					return passingNode.Value;
				}
				set
				{
					// Accepts null, because the passing clause is optional.
					passingNode.SetValue(value, this);
				}
			}
			
			public TBuilder GetPassingNodeBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
				where TNode : Db2XmlExistsPassing
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)(this)).GetBuilder<Db2XmlExistsPassing, TNode, TBuilder>(factory, ref passingNode);
			}
			
			public Db2XmlExistsPassing.Builder GetPassingNodeBuilder()
			{
				// Uses Db2XmlExistsPassing.Factory for the common case where no other factory is
				// needed.
				return GetPassingNodeBuilder<Db2XmlExistsPassing, Db2XmlExistsPassing.Builder>(Db2XmlExistsPassing.Factory);
			}
			
			public void SetPassingNodeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : Db2XmlExistsPassing
			{
				passingNode.SetBuilder(builder, this);
			}
			
			public MemberProxy<Db2XmlExistsPassing> GetPassingNodeSlot()
			{
				return CreateMemberProxy<Db2XmlExistsFunction.Builder, Db2XmlExistsPassing>(this, builder => ref builder.passingNode);
			}
			
			protected override Db2XmlExistsFunction BuildImpl()
			{
				if ((Origin != null))
				{
					// With an origin, the passing clause is always handed to Copy wrapped in
					// Option.New: the child builder's result if there is one, otherwise the stored
					// value. This means Copy's keep-current branch is never taken for PassingNode.
					return Origin.Copy(jsonExpr.GetValue(), Option.New<Db2XmlExistsPassing>((passingNode.Builder as IBuilder<Db2XmlExistsPassing>)?.Build() ?? passingNode.Value), CopyTrackerToken);
				}
				try
				{
					// Without an origin, only the inner expression, the passing clause and
					// Comments are supplied; Db2Emit.XmlExistsFunction supplies the keyword and
					// parentheses. A missing member's ArgumentNullException is rethrown through
					// GetMissingMemberException.
					return Db2Emit.Instance.XmlExistsFunction(jsonExpr.GetValue(), (passingNode.Builder as IBuilder<Db2XmlExistsPassing>)?.Build() ?? passingNode.Value, Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
