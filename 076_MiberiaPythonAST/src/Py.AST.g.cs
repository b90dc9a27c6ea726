using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Python.AST
{
#pragma warning disable 1591

	// - Miberia.Python.AST.PyClass ----------------------------------------------

	/// <remarks>
	/// <para>As all the syntax tree elements, the PyClass Has the responsibility of handling its
	/// own emission since it is defined in the language. Take into account that these files must
	/// not be modified and are automatically generated.</para>
	/// </remarks>
	/// <summary>
	/// <para>Represents the syntactic expression "<code>&lt;PyClass&gt;</code>".</para>
	/// </summary>
	public class PyClass : PyStat
	{
		/// <summary>
		/// Gets the value of the Class member.
		/// </summary>
		public readonly PyKeyword Class;
		/// <summary>
		/// Gets the value of the ClassName member.
		/// </summary>
		public readonly PyName ClassName;
		/// <summary>
		/// Gets the value of the Inheritance member.
		/// </summary>
		public readonly Option<PyInheritance> Inheritance;
		/// <summary>
		/// Gets the value of the Colon member.
		/// </summary>
		public readonly PyPunctuator Colon;
		/// <summary>
		/// Gets the value of the Body member.
		/// </summary>
		public readonly PyClassBody Body;

		/// <summary>
		/// The name of the node type.
		/// </summary>
		public const string NodeName = "Class";

		/// <summary>
		/// Initializes a new instance of the <see cref="PyClass"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyClass(PyKeyword @class, PyName className, Option<PyInheritance> inheritance, PyPunctuator colon, PyClassBody body)
			: this(MemberValidation(@class, className, colon, body) ? @class : null, className, inheritance, colon, body, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyKeyword @class, PyName className, PyPunctuator colon, PyClassBody body)
		{
			var parameterName = @class == null ? "Class" : className == null ? "ClassName" : colon == null ? "Colon" : body == null ? "Body" : null;
			if (parameterName != null) throw new ArgumentNullException(parameterName, "PyClass must not contain null members.");
			return true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PyClass"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyClass(PyKeyword @class, PyName className, Option<PyInheritance> inheritance, PyPunctuator colon, PyClassBody body, int __filler)
			: base(0)
		{
			Class = @class;
			ClassName = className;
			Inheritance = inheritance;
			Colon = colon;
			Body = body;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PyClass"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyClass(PyKeyword @class, PyName className, Option<PyInheritance> inheritance, PyPunctuator colon, PyClassBody body, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@class, className, colon, body) ? @class : null, className, inheritance, colon, body)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PyClass"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyClass(ref LocationInfo locationInfo, PyKeyword @class, PyName className, Option<PyInheritance> inheritance, PyPunctuator colon, PyClassBody body)
			: base(ref locationInfo, false)
		{
			Class = @class;
			ClassName = className;
			Inheritance = inheritance;
			Colon = colon;
			Body = body;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PyClass"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyClass(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="PyClass"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyClass(Sequence<PlainAtom> text) : base(text) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="PyClass"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyClass(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="PyClass"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyClass(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.Class; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Class);
				case 1: return slot.Fill(ClassName);
				case 2: return Inheritance.Fill(ref slot);
				case 3: return slot.Fill(Colon);
				case 4: return slot.Fill(Body);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyClass, PyClass.Builder>
		{
			protected override PyClass CreateErrorNode(ref LocationInfo location)
			{
				return new PyClass(ref location);
			}

			protected override PyClass CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyClass(text);
			}

			public override Builder CreateBuilder(PyClass node)
			{
				return new Builder(node);
			}
		}

		private const long uniqueKey = 637558213572602444L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<PyClass>
		{
			public override long Key { get { return PyClass.uniqueKey; } }

			protected override void WriteChildren(PyClass node, SerializerContext ctx)
			{
				ctx.Write(node.Class);
				ctx.Write(node.ClassName);
				node.Inheritance.Serialize(ctx);
				ctx.Write(node.Colon);
				ctx.Write(node.Body);
			}

			protected override PyClass CreateObject(SerializerContext ctx)
			{
				var result = new PyClass((PyKeyword)ctx.Read(), (PyName)ctx.Read(), Option<PyInheritance>.Read(ctx), (PyPunctuator)ctx.Read(), (PyClassBody)ctx.Read(), 0);
				return result;
			}
		}

		private static NodeFactory factory;

		/// <summary>
		/// Gets the node factory for this node type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<PyClass, PyClass.Builder> Factory { get { return PyClass.factory ?? (PyClass.factory = new NodeFactory()); } }

		/// <summary>
		/// Returns a copy of the node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyClass Copy(PyName className = null, Option<PyInheritance>? inheritance = null, PyClassBody body = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = PyEmit.Instance.CreateClass(Class, className ?? ClassName, inheritance ?? Inheritance, Colon, body ?? Body);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PyEmit.Instance.CreateClass(ctx.Apply(Class), ctx.Apply(ClassName), ctx.Apply(Inheritance), ctx.Apply(Colon), ctx.Apply(Body));
		}

		/// <summary>
		/// A class that allows the creation of new <see cref="PyClass"/> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyClass>
		{
			public Builder(PyClass origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.className = origin.ClassName;
					if (origin.Inheritance.HasValue) this.inheritance.Value = origin.Inheritance.Value;
					this.body.Value = origin.Body;
				}
			}

			public override int TypeId { get { return PyConstants.Class; } }

			private PyName className;

			public PyName ClassName
			{
				get { return this.className; }
				set
				{
					if (this.Origin == null && value == null) throw new ArgumentNullException("value", "ClassName value can't be null.");
					this.className = value;
					this.SetModified();
				}
			}

			private BaseBuilder.Member<PyInheritance> inheritance;

			public PyInheritance Inheritance
			{
				get { return this.inheritance.Value; }
				set { this.inheritance.SetValue(value, this); }
			}

			public TBuilder GetInheritanceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyInheritance where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyInheritance, TNode, TBuilder>(factory, ref this.inheritance);
			}

			public PyInheritance.Builder GetInheritanceBuilder()
			{
				return GetInheritanceBuilder(PyInheritance.Factory);
			}

			public void SetInheritanceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyInheritance
			{
				this.inheritance.SetBuilder(builder, this);
			}

			public MemberProxy<PyInheritance> GetInheritanceSlot()
			{
				return CreateMemberProxy<PyClass.Builder, PyInheritance>(this, builder => ref builder.inheritance);
			}

			private BaseBuilder.Member<PyClassBody> body;

			public PyClassBody Body
			{
				get { return this.body.Value; }
				set 
				{ 
					if (value == null) throw new ArgumentNullException("value", "Body value can't be null.");
					this.body.SetValue(value, this); 
				}
			}

			public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyClassBody where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyClassBody, TNode, TBuilder>(factory, ref this.body);
			}

			public PyClassBody.Builder GetBodyBuilder()
			{
				return GetBodyBuilder(PyClassBody.Factory);
			}

			public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyClassBody
			{
				this.body.SetBuilder(builder, this);
			}

			public MemberProxy<PyClassBody> GetBodySlot()
			{
				return CreateMemberProxy<PyClass.Builder, PyClassBody>(this, builder => ref builder.body);
			}

			protected override PyClass BuildImpl()
			{
				if (this.Origin != null) return this.Origin.Copy(className: this.className, inheritance: Option.New<PyInheritance>(((IBuilder<PyInheritance>)this.inheritance.Builder)?.Build() ?? this.inheritance.Value), body: ((IBuilder<PyClassBody>)this.body.Builder)?.Build() ?? this.body.Value, trackerTokenSource: this.CopyTrackerToken);
				try { return PyEmit.Instance.Class(this.className, ((IBuilder<PyInheritance>)this.inheritance.Builder)?.Build() ?? this.inheritance.Value, ((IBuilder<PyClassBody>)this.body.Builder)?.Build() ?? this.body.Value, this.Comments); }
				catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
			}
		}
	}

	// - Miberia.Python.AST.PyClassBody ----------------------------------------------

	/// <remarks>
	/// <para>As all the syntax tree elements, the PyClassBody Has the responsibility of handling its
	/// own emission since it is defined in the language. Take into account that these files must
	/// not be modified and are automatically generated.</para>
	/// </remarks>
	/// <summary>
	/// <para>Represents the syntactic expression "<code>&lt;PyClassBody&gt;</code>".</para>
	/// </summary>
	public class PyClassBody : PyCompound
	{
		/// <summary>
		/// Gets the value of the Statements member.
		/// </summary>
		public readonly Sequence<PyStat> Statements;

		/// <summary>
		/// The name of the node type.
		/// </summary>
		public const string NodeName = "ClassBody";

		/// <summary>
		/// Initializes a new instance of the <see cref="PyClassBody"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyClassBody(Sequence<PyStat> statements)
			: this(MemberValidation(statements) ? statements : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<PyStat> statements)
		{
			var parameterName = statements == null ? "Statements" : null;
			if (parameterName != null) throw new ArgumentNullException(parameterName, "PyClassBody must not contain null members.");
			return true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PyClassBody"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyClassBody(Sequence<PyStat> statements, int __filler)
			: base(0)
		{
			Statements = statements;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PyClassBody"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyClassBody(Sequence<PyStat> statements, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(statements) ? statements : null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PyClassBody"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyClassBody(ref LocationInfo locationInfo, Sequence<PyStat> statements)
			: base(ref locationInfo, false)
		{
			Statements = statements;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PyClassBody"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyClassBody(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="PyClassBody"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyClassBody(Sequence<PlainAtom> text) : base(text) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="PyClassBody"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyClassBody(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="PyClassBody"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyClassBody(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.ClassBody; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return Statements.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyClassBody, PyClassBody.Builder>
		{
			protected override PyClassBody CreateErrorNode(ref LocationInfo location)
			{
				return new PyClassBody(ref location);
			}

			protected override PyClassBody CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyClassBody(text);
			}

			public override Builder CreateBuilder(PyClassBody node)
			{
				return new Builder(node);
			}
		}

		private const long uniqueKey = 637558956317304331L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<PyClassBody>
		{
			public override long Key { get { return PyClassBody.uniqueKey; } }

			protected override void WriteChildren(PyClassBody node, SerializerContext ctx)
			{
				node.Statements.Serialize(ctx);
			}

			protected override PyClassBody CreateObject(SerializerContext ctx)
			{
				var result = new PyClassBody(Sequence<PyStat>.Read(ctx), 0);
				return result;
			}
		}

		private static NodeFactory factory;

		/// <summary>
		/// Gets the node factory for this node type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<PyClassBody, PyClassBody.Builder> Factory { get { return PyClassBody.factory ?? (PyClassBody.factory = new PyClassBody.NodeFactory()); } }

		/// <summary>
		/// Returns a copy of the node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyClassBody Copy(Sequence<PyStat> statements = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = PyEmit.Instance.CreateClassBody(statements ?? Statements);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PyEmit.Instance.CreateClassBody(ctx.Apply(Statements));
		}

		/// <summary>
		/// A class that allows the creation of new <see cref="PyClassBody"/> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyClassBody>
		{
			public Builder(PyClassBody origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.statements = origin.Statements;
				}
			}

			public override int TypeId { get { return PyConstants.ClassBody; } }

			private Sequence<PyStat> statements;
			private SequenceBuilder<PyStat> statementsBuilder;

			public SequenceBuilder<PyStat> StatementsBuilder
			{
				get { return this.statementsBuilder ?? (this.statementsBuilder = CreateSequenceBuilder(this.statements)); }
			}

			public Sequence<PyStat> Statements
			{
				get { return this.statements; }
				set
				{
					this.statements = value;
					this.SetModified();
					this.statementsBuilder = null;
				}
			}

			protected override PyClassBody BuildImpl()
			{
				if (this.Origin != null) return this.Origin.Copy(statements: this.statementsBuilder?.Build() ?? this.statements, trackerTokenSource: this.CopyTrackerToken);
				try { return PyEmit.Instance.ClassBody(this.statementsBuilder?.Build() ?? this.statements); }
				catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
			}
		}
	}

	// - Miberia.Python.AST.PyInheritance ----------------------------------------------

	/// <remarks>
	/// <para>As all the syntax tree elements, the PyInheritance Has the responsibility of handling its
	/// own emission since it is defined in the language. Take into account that these files must
	/// not be modified and are automatically generated.</para>
	/// </remarks>
	/// <summary>
	/// <para>Represents the syntactic expression "<code>&lt;PyInheritance&gt;</code>".</para>
	/// </summary>
	public class PyInheritance : PyCompound
	{
		/// <summary>
		/// Gets the value of the Lpar member.
		/// </summary>
		public readonly PyPunctuator Lpar;
		/// <summary>
		/// Gets the value of the SuperClasses member.
		/// </summary>
		public readonly Sequence<PyExprAtomExpr, PyComma> SuperClasses;
		/// <summary>
		/// Gets the value of the Rpar member.
		/// </summary>
		public readonly PyPunctuator Rpar;

		/// <summary>
		/// The name of the node type.
		/// </summary>
		public const string NodeName = "Inheritance";

		/// <summary>
		/// Initializes a new instance of the <see cref="PyInheritance"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyInheritance(PyPunctuator lpar, Sequence<PyExprAtomExpr, PyComma> superClasses, PyPunctuator rpar)
			: this(MemberValidation(lpar, superClasses, rpar) ? lpar : null, superClasses, rpar, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyPunctuator lpar, Sequence<PyExprAtomExpr, PyComma> superClasses, PyPunctuator rpar)
		{
			var parameterName = lpar == null ? "Lpar" : superClasses == null ? "SuperClasses" : rpar == null ? "Rpar" : null;
			if (parameterName != null) throw new ArgumentNullException(parameterName, "PyInheritance must not contain null members.");
			return true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PyInheritance"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyInheritance(PyPunctuator lpar, Sequence<PyExprAtomExpr, PyComma> superClasses, PyPunctuator rpar, int __filler)
			: base(0)
		{
			Lpar = lpar;
			SuperClasses = superClasses;
			Rpar = rpar;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PyInheritance"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyInheritance(PyPunctuator lpar, Sequence<PyExprAtomExpr, PyComma> superClasses, PyPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(lpar, superClasses, rpar) ? lpar : null, superClasses, rpar)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PyInheritance"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyInheritance(ref LocationInfo locationInfo, PyPunctuator lpar, Sequence<PyExprAtomExpr, PyComma> superClasses, PyPunctuator rpar)
			: base(ref locationInfo, false)
		{
			Lpar = lpar;
			SuperClasses = superClasses;
			Rpar = rpar;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PyInheritance"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyInheritance(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="PyInheritance"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyInheritance(Sequence<PlainAtom> text) : base(text) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="PyInheritance"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyInheritance(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="PyInheritance"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyInheritance(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.Inheritance; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Lpar);
				case 1: return SuperClasses.Fill(ref slot);
				case 2: return slot.Fill(Rpar);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyInheritance, PyInheritance.Builder>
		{
			protected override PyInheritance CreateErrorNode(ref LocationInfo location)
			{
				return new PyInheritance(ref location);
			}

			protected override PyInheritance CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyInheritance(text);
			}

			public override Builder CreateBuilder(PyInheritance node)
			{
				return new Builder(node);
			}
		}

		private const long uniqueKey = 637558256471421933L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<PyInheritance>
		{
			public override long Key { get { return PyInheritance.uniqueKey; } }

			protected override void WriteChildren(PyInheritance node, SerializerContext ctx)
			{
				ctx.Write(node.Lpar);
				node.SuperClasses.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			protected override PyInheritance CreateObject(SerializerContext ctx)
			{
				var result = new PyInheritance((PyPunctuator)ctx.Read(), Sequence<PyExprAtomExpr, PyComma>.Read(ctx), (PyPunctuator)ctx.Read(), 0);
				return result;
			}
		}

		private static NodeFactory factory;

		/// <summary>
		/// Gets the node factory for this node type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<PyInheritance, PyInheritance.Builder> Factory { get { return PyInheritance.factory ?? (PyInheritance.factory = new PyInheritance.NodeFactory()); } }

		/// <summary>
		/// Returns a copy of the node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyInheritance Copy(Sequence<PyExprAtomExpr, PyComma> superClasses = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = PyEmit.Instance.CreateInheritance(Lpar, superClasses ?? SuperClasses, Rpar);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PyEmit.Instance.CreateInheritance(ctx.Apply(Lpar), ctx.Apply(SuperClasses), ctx.Apply(Rpar));
		}

		/// <summary>
		/// A class that allows the creation of new <see cref="PyInheritance"/> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyInheritance>
		{
			public Builder(PyInheritance origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.superClasses = origin.SuperClasses;
				}
			}

			public override int TypeId { get { return PyConstants.Inheritance; } }

			private Sequence<PyExprAtomExpr, PyComma> superClasses;
			private SequenceBuilder<PyExprAtomExpr, PyComma> superClassesBuilder;

			public SequenceBuilder<PyExprAtomExpr, PyComma> SuperClassesBuilder
			{
				get { return this.superClassesBuilder ?? (this.superClassesBuilder = CreateSequenceBuilder(this.superClasses)); }
			}

			public Sequence<PyExprAtomExpr, PyComma> SuperClasses
			{
				get { return this.superClasses; }
				set
				{
					this.superClasses = value;
					this.SetModified();
					this.superClassesBuilder = null;
				}
			}

			protected override PyInheritance BuildImpl()
			{
				if (this.Origin != null) return this.Origin.Copy(superClasses: this.superClassesBuilder?.Build() ?? this.superClasses, trackerTokenSource: this.CopyTrackerToken);
				try { return PyEmit.Instance.Inheritance(this.superClassesBuilder?.Build() ?? this.superClasses, this.Comments); }
				catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
			}
		}
	}
}
