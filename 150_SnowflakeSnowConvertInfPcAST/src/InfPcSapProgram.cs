/*
 * Represents one SAPPROGRAM element as an immutable tree node with two required literals, NAME and
 * PROGRAMTYPE, and five optional ones held as Option values. ReadFrom parses the element's
 * attributes from an XmlReader and WriteTo emits them again, so the two form a round trip. New
 * nodes come from InfPcEmit, from Copy, from Replace or from the nested Builder, which collects
 * members and then calls Copy or the emitter. GetSlot exposes the seven members by index in a
 * fixed order, and the Serializer writes and reads them in that same order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.InfPc.AST
{
	/// <summary>
	/// Each optional member is an Option rather than a null reference, so code that reads the node
	/// checks HasValue or uses IfSome instead of testing for null.
	/// </summary>
	public class InfPcSapProgram : InfPcCompound
	{
		public readonly InfPcLiteral Name;
		public readonly InfPcLiteral ProgramType;
		public readonly Option<InfPcLiteral> InstallTime;
		public readonly Option<InfPcLiteral> HostName;
		public readonly Option<InfPcLiteral> UserName;
		public readonly Option<InfPcLiteral> ClientSpace;
		public readonly Option<InfPcLiteral> IsValid;

		public const string NodeName = "SapProgram";

		/// <summary>
		/// Reads only the attributes of the current element, turning each value into a literal
		/// through the emitter. Any attribute name outside the seven listed throws at once. Missing
		/// required attributes are reported only after every attribute has been read.
		/// </summary>
		public static InfPcSapProgram ReadFrom(System.Xml.XmlReader reader)
		{
			// Null here means the attribute was not seen; every local starts as null so the checks
			// after the loop can tell a missing attribute from a present one.
			InfPcLiteral? name = default;
			InfPcLiteral? programType = default;
			InfPcLiteral? installTime = default;
			InfPcLiteral? hostName = default;
			InfPcLiteral? userName = default;
			InfPcLiteral? clientSpace = default;
			InfPcLiteral? isValid = default;

			// Attributes are visited by index, so their order in the XML does not matter.
			for (int i=0;i<reader.AttributeCount;i++)
			{
				reader.MoveToAttribute(i);
				var value = InfPcEmit.Instance.LiteralFromString(reader.Value);
				switch (reader.Name)
				{
					case "NAME":
						name = value;
						break;
					case "PROGRAMTYPE":
						programType = value;
						break;
					case "INSTALLTIME":
						installTime = value;
						break;
					case "HOSTNAME":
						hostName = value;
						break;
					case "USERNAME":
						userName = value;
						break;
					case "CLIENTSPACE":
						clientSpace = value;
						break;
					case "ISVALID":
						isValid = value;
						break;
					default:
						// An unknown attribute such as VERSION="1" throws instead of being
						// skipped, so a new attribute needs its own case here and a matching
						// member before such input will load.
						throw new InvalidOperationException($"Unexpected attribute { reader.Name}");
				}
			}

			// Advances the reader past the element whose attributes were just consumed, so the
			// caller continues at the next node.
			reader.Read();

			// Both checks run after the whole loop, so an element that has neither NAME nor
			// PROGRAMTYPE reports NAME, the first check.
			if (name is null) throw new InvalidOperationException("Required attribute NAME is missing");
			if (programType is null) throw new InvalidOperationException("Required attribute PROGRAMTYPE is missing");

			// Each absent optional attribute becomes Option.Empty and each present one is passed
			// as a filled Option.
			return InfPcEmit.Instance.CreateSapProgram(
							name,
							programType,
							installTime is not null ? installTime : Option.Empty,
							hostName is not null ? hostName : Option.Empty,
							userName is not null ? userName : Option.Empty,
							clientSpace is not null ? clientSpace : Option.Empty,
							isValid is not null ? isValid : Option.Empty
				);
		}

		/// <summary>
		/// Writes a single empty element with NAME and PROGRAMTYPE always present; an optional
		/// attribute is written only when its Option holds a value, so a node read without HOSTNAME
		/// is written back without it.
		/// </summary>
		public override void WriteTo(System.Xml.XmlWriter writer)
		{
			writer.WriteStartElement("SAPPROGRAM");

			writer.WriteAttributeString("NAME", this.Name.Value.AsString());
			writer.WriteAttributeString("PROGRAMTYPE", this.ProgramType.Value.AsString());
			InstallTime.IfSome((value) => writer.WriteAttributeString("INSTALLTIME", value.Value.AsString()));
			HostName.IfSome((value) => writer.WriteAttributeString("HOSTNAME", value.Value.AsString()));
			UserName.IfSome((value) => writer.WriteAttributeString("USERNAME", value.Value.AsString()));
			ClientSpace.IfSome((value) => writer.WriteAttributeString("CLIENTSPACE", value.Value.AsString()));
			IsValid.IfSome((value) => writer.WriteAttributeString("ISVALID", value.Value.AsString()));

			writer.WriteEndElement();
		}

		#region Constructors

		/// <summary>
		/// Runs MemberValidation before chaining. Because the validation either returns true or
		/// throws, the conditional always forwards name, and a null required member stops
		/// construction with an ArgumentNullException. The trailing 0 picks the overload that
		/// assigns the fields.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal InfPcSapProgram(
				InfPcLiteral name,
				InfPcLiteral programType,
				Option<InfPcLiteral> installTime,
				Option<InfPcLiteral> hostName,
				Option<InfPcLiteral> userName,
				Option<InfPcLiteral> clientSpace,
				Option<InfPcLiteral> isValid):this(MemberValidation(name, programType) ? name: null!, programType, installTime, hostName, userName, clientSpace, isValid, 0) {}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
				InfPcLiteral name,
				InfPcLiteral programType)
		{
			// Name is checked before ProgramType, so when both are null the exception names Name.
			string? nullMember = name is null ? "Name" :
				programType is null ? "ProgramType" :
				null;

			if (nullMember != null) throw new System.ArgumentNullException(nullMember, "" + typeof(InfPcSapProgram).Name + " must not contain null members.");

			return true;
		}

		/// <summary>
		/// The unused int parameter only makes this signature differ from the validating internal
		/// constructor; this overload assigns the fields without checking them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcSapProgram(
				InfPcLiteral name,
				InfPcLiteral programType,
				Option<InfPcLiteral> installTime,
				Option<InfPcLiteral> hostName,
				Option<InfPcLiteral> userName,
				Option<InfPcLiteral> clientSpace,
				Option<InfPcLiteral> isValid, int __filler) : base(0)
		{
			Name = name;
			ProgramType = programType;
			InstallTime = installTime;
			HostName = hostName;
			UserName = userName;
			ClientSpace = clientSpace;
			IsValid = isValid;
		}

		/// <summary>
		/// Same validation as the plain overload, for a node that also records where it came from.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal InfPcSapProgram(
				InfPcLiteral name,
				InfPcLiteral programType,
				Option<InfPcLiteral> installTime,
				Option<InfPcLiteral> hostName,
				Option<InfPcLiteral> userName,
				Option<InfPcLiteral> clientSpace,
				Option<InfPcLiteral> isValid,
				ref LocationInfo locationInfo) : this(
					ref locationInfo,
					MemberValidation(name, programType) ? name : null!,
					programType,
					installTime,
					hostName,
					userName,
					clientSpace,
					isValid) { }

		/// <summary>
		/// Passes false to the base so a node built this way is not an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcSapProgram(
				ref LocationInfo locationInfo,
				InfPcLiteral name,
				InfPcLiteral programType,
				Option<InfPcLiteral> installTime,
				Option<InfPcLiteral> hostName,
				Option<InfPcLiteral> userName,
				Option<InfPcLiteral> clientSpace,
				Option<InfPcLiteral> isValid) : base(ref locationInfo, false)
		{
			Name = name;
			ProgramType = programType;
			InstallTime = installTime;
			HostName = hostName;
			UserName = userName;
			ClientSpace = clientSpace;
			IsValid = isValid;
		}

		/// <summary>
		/// Leaves every member unassigned, so Name and ProgramType stay null on such a node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcSapProgram(
				ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal InfPcSapProgram(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Builds an error node: true is passed as the error flag and no member is set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal InfPcSapProgram(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		/// <summary>
		/// Wraps a single atom through the base constructor; no member is set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfPcSapProgram(PlainAtom node) : base(node)
		{
		}

		#endregion Constructors

		#region AST Core Implementation

		/// <summary>
		/// Identifies this node kind; Builder.TypeId returns the same constant, so both must change
		/// together.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => InfPcConstants.SapProgram;

		/// <summary>
		/// Index 0 is Name, 1 ProgramType and 2 to 6 the optional members in declaration order; the
		/// range has to stay in step with SlotCount and with the serializer's order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Name);
				case 1: return slot.Fill(ProgramType);
				case 2: return InstallTime.Fill(ref slot);
				case 3: return HostName.Fill(ref slot);
				case 4: return UserName.Fill(ref slot);
				case 5: return ClientSpace.Fill(ref slot);
				case 6: return IsValid.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases in GetSlot; a larger value would let callers reach the
		/// default branch, which throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 7;

		#endregion AST Core Implementation

		#region Node Factory

		/// <summary>
		/// The factory is created on first access and then cached in the static field below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<InfPcSapProgram, Builder> Factory => factory ?? (factory = new NodeFactory());

		private static NodeFactory? factory;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<InfPcSapProgram, Builder>
		{
			/// <summary>
			/// Error nodes made by the factory carry no members, only a location or the raw text.
			/// </summary>
			protected override InfPcSapProgram CreateErrorNode(ref LocationInfo location)
				=> new InfPcSapProgram(ref location);

			protected override InfPcSapProgram CreateErrorNode(Sequence<PlainAtom> text)
				=> new InfPcSapProgram(text);

			public override Builder CreateBuilder(InfPcSapProgram node) => new Builder(node);
		}

		#endregion Node Factory

		#region Node Builder
		/// <summary>
		/// A null argument keeps this node's current value. Since the optional parameters are
		/// nullable Options, passing Option.Empty clears a member, while omitting it keeps it:
		/// Copy(hostName: Option.Empty) drops HOSTNAME and leaves the other six members as they
		/// were.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public InfPcSapProgram Copy(
				InfPcLiteral? name = default,
				InfPcLiteral? programType = default,
				Option<InfPcLiteral>? installTime = default,
				Option<InfPcLiteral>? hostName = default,
				Option<InfPcLiteral>? userName = default,
				Option<InfPcLiteral>? clientSpace = default,
				Option<InfPcLiteral>? isValid = default,
				ICopyTrackerTokenSource? trackerTokenSource = default)
		{

			var copyInstance = InfPcEmit.Instance.CreateSapProgram(
					name: name ?? Name,
					programType: programType ?? ProgramType,
					installTime: installTime ?? InstallTime,
					hostName: hostName ?? HostName,
					userName: userName ?? UserName,
					clientSpace: clientSpace ?? ClientSpace,
					isValid: isValid ?? IsValid
			);
			// Records the new node as a copy of this one, using the given token source when one is
			// supplied.
			TrackCopy(copyInstance, trackerTokenSource);
			return copyInstance;
		}

		/// <summary>
		/// Builds a replacement node by passing every member, required and optional, through the
		/// context, then creating a fresh node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return InfPcEmit.Instance.CreateSapProgram(
					name: ctx.Apply(this.Name),
					programType: ctx.Apply(this.ProgramType),
					installTime: ctx.Apply(this.InstallTime),
					hostName: ctx.Apply(this.HostName),
					userName: ctx.Apply(this.UserName),
					clientSpace: ctx.Apply(this.ClientSpace),
					isValid: ctx.Apply(this.IsValid));
		}

		/// <summary>
		/// Holds each member as a mutable Member slot that can carry either a finished value or a
		/// nested builder, so a node can be assembled or changed one member at a time.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<InfPcSapProgram>
		{
			private Member<InfPcLiteral> name;
			private Member<InfPcLiteral> programType;
			private Member<InfPcLiteral> installTime;
			private Member<InfPcLiteral> hostName;
			private Member<InfPcLiteral> userName;
			private Member<InfPcLiteral> clientSpace;
			private Member<InfPcLiteral> isValid;

			/// <summary>
			/// Seeds the slots from an existing node. Optional slots are filled only when the
			/// origin's Option holds a value, so absent members stay at their default.
			/// </summary>
			public Builder(InfPcSapProgram? origin = default) : base(origin)
			{
				if (origin is not null)
				{
					name.Value = origin.Name;
					programType.Value = origin.ProgramType;
					if (origin.InstallTime.HasValue)
						installTime.Value = origin.InstallTime.Value;
					if (origin.HostName.HasValue)
						hostName.Value = origin.HostName.Value;
					if (origin.UserName.HasValue)
						userName.Value = origin.UserName.Value;
					if (origin.ClientSpace.HasValue)
						clientSpace.Value = origin.ClientSpace.Value;
					if (origin.IsValid.HasValue)
						isValid.Value = origin.IsValid.Value;
				}
			}

			public override int TypeId => InfPcConstants.SapProgram;
			#region Properties

			public InfPcLiteral Name
			{
				get => name.Value;
				// Required members reject null at once instead of failing later when Build runs.
				set => name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."), this);
			}

			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> this.GetBuilder(factory, ref this.name);

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : InfPcLiteral
				=> this.name.SetBuilder(builder, this);

			public MemberProxy<InfPcLiteral> GetNameSlot() => this.CreateMemberProxy((Builder p) => ref p.name);

			public InfPcLiteral ProgramType
			{
				get => programType.Value;
				set => programType.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ProgramType value can't be null."), this);
			}

			public TBuilder GetProgramTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> this.GetBuilder(factory, ref this.programType);

			public void SetProgramTypeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : InfPcLiteral
				=> this.programType.SetBuilder(builder, this);

			public MemberProxy<InfPcLiteral> GetProgramTypeSlot() => this.CreateMemberProxy((Builder p) => ref p.programType);

			public InfPcLiteral? InstallTime
			{
				get => installTime.Value;
				// Optional members accept null, which leaves the member empty in the built node.
				set => installTime.SetValue(value, this);
			}

			public TBuilder GetInstallTimeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> this.GetBuilder(factory, ref this.installTime);

			public void SetInstallTimeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : InfPcLiteral
				=> this.installTime.SetBuilder(builder, this);

			public MemberProxy<InfPcLiteral> GetInstallTimeSlot() => this.CreateMemberProxy((Builder p) => ref p.installTime);

			public InfPcLiteral? HostName
			{
				get => hostName.Value;
				set => hostName.SetValue(value, this);
			}

			public TBuilder GetHostNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> this.GetBuilder(factory, ref this.hostName);

			public void SetHostNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : InfPcLiteral
				=> this.hostName.SetBuilder(builder, this);

			public MemberProxy<InfPcLiteral> GetHostNameSlot() => this.CreateMemberProxy((Builder p) => ref p.hostName);

			public InfPcLiteral? UserName
			{
				get => userName.Value;
				set => userName.SetValue(value, this);
			}

			public TBuilder GetUserNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> this.GetBuilder(factory, ref this.userName);

			public void SetUserNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : InfPcLiteral
				=> this.userName.SetBuilder(builder, this);

			public MemberProxy<InfPcLiteral> GetUserNameSlot() => this.CreateMemberProxy((Builder p) => ref p.userName);

			public InfPcLiteral? ClientSpace
			{
				get => clientSpace.Value;
				set => clientSpace.SetValue(value, this);
			}

			public TBuilder GetClientSpaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> this.GetBuilder(factory, ref this.clientSpace);

			public void SetClientSpaceBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : InfPcLiteral
				=> this.clientSpace.SetBuilder(builder, this);

			public MemberProxy<InfPcLiteral> GetClientSpaceSlot() => this.CreateMemberProxy((Builder p) => ref p.clientSpace);

			public InfPcLiteral? IsValid
			{
				get => isValid.Value;
				set => isValid.SetValue(value, this);
			}

			public TBuilder GetIsValidBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : InfPcLiteral
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> this.GetBuilder(factory, ref this.isValid);

			public void SetIsValidBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : InfPcLiteral
				=> this.isValid.SetBuilder(builder, this);

			public MemberProxy<InfPcLiteral> GetIsValidSlot() => this.CreateMemberProxy((Builder p) => ref p.isValid);

			#endregion
			/// <summary>
			/// With an origin the result goes through Copy, so the new node is tracked as a copy.
			/// Each optional value prefers a nested builder's result over the stored value and is
			/// passed wrapped by Option.New, so the builder's current state is what the copy
			/// receives.
			/// </summary>
			protected override InfPcSapProgram BuildImpl()
			{
				if (this.Origin is InfPcSapProgram)
				{
					return this.Origin.Copy(
							name: name.GetValue(),
							programType: programType.GetValue(),
							installTime: Option.New<InfPcLiteral>(installTime.Builder?.Build() ?? installTime.Value),
							hostName: Option.New<InfPcLiteral>(hostName.Builder?.Build() ?? hostName.Value),
							userName: Option.New<InfPcLiteral>(userName.Builder?.Build() ?? userName.Value),
							clientSpace: Option.New<InfPcLiteral>(clientSpace.Builder?.Build() ?? clientSpace.Value),
							isValid: Option.New<InfPcLiteral>(isValid.Builder?.Build() ?? isValid.Value),
							trackerTokenSource: CopyTrackerToken);
				}
				// Without an origin the node is created from scratch by the emitter.
				try
				{
					return InfPcEmit.Instance.SapProgram(
							name: name.GetValue(),
							programType: programType.GetValue(),
							installTime: installTime.Builder?.Build() ?? installTime.Value,
							hostName: hostName.Builder?.Build() ?? hostName.Value,
							userName: userName.Builder?.Build() ?? userName.Value,
							clientSpace: clientSpace.Builder?.Build() ?? clientSpace.Value,
							isValid: isValid.Builder?.Build() ?? isValid.Value);
				}
				catch (System.ArgumentNullException e)
				{
					// An ArgumentNullException thrown while creating the node, such as a required
					// member left unset, is rethrown as the builder's missing-member exception.
					throw this.GetMissingMemberException(e);
				}
			}



		}

		#endregion Node Builder

		#region Serialization Implementation

		/// <summary>
		/// The Export attribute makes this serializer discoverable through MEF as an
		/// ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<InfPcSapProgram>
		{
			/// <summary>
			/// Returns the class constant uniqueKey as this serializer's key.
			/// </summary>
			public override long Key => uniqueKey;

			/// <summary>
			/// Writes Name, ProgramType, then the five Options, always in this order; CreateObject
			/// reads them back in exactly the same sequence, so the two methods must change
			/// together.
			/// </summary>
			protected override void WriteChildren(InfPcSapProgram node, SerializerContext ctx)
			{
				ctx.Write(node.Name);
				ctx.Write(node.ProgramType);
				node.InstallTime.Serialize(ctx);
				node.HostName.Serialize(ctx);
				node.UserName.Serialize(ctx);
				node.ClientSpace.Serialize(ctx);
				node.IsValid.Serialize(ctx);
			}

			/// <summary>
			/// Calls the overload that takes the 0 filler, which assigns the seven values read from
			/// the context without validating them.
			/// </summary>
			protected override InfPcSapProgram CreateObject(SerializerContext ctx)
			{
				return new InfPcSapProgram(
					(InfPcLiteral)ctx.Read(),
					(InfPcLiteral)ctx.Read(),
					Option<InfPcLiteral>.Read(ctx),
					Option<InfPcLiteral>.Read(ctx),
					Option<InfPcLiteral>.Read(ctx),
					Option<InfPcLiteral>.Read(ctx),
					Option<InfPcLiteral>.Read(ctx),
					0);
			}
		}
		#endregion Serialization Implementation

		private const long uniqueKey = 639276723730961525L;
	}


}
