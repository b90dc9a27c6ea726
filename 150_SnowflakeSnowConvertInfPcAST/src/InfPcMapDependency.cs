/*
 * Holds four required literal members (FromInstance, FromInstanceType, ToInstance, ToInstanceType)
 * as a syntax tree node, and moves them between XML, tree rewriting and a binary serializer.
 * ReadFrom turns each attribute into a literal through InfPcEmit, then passes the four to
 * InfPcEmit's MapDependency. WriteTo writes the same four attribute names back under a
 * MAPDEPENDENCY element. The internal constructors run MemberValidation before assigning, while
 * the protected overloads assign directly and also build error nodes and deserialized nodes. The
 * nested Builder stages members one at a time, and BuildImpl either copies an origin node or
 * creates a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using System.Xml;using Zenletia.Common.Tools;namespace Snowflake.SnowConvert.InfPc.AST{public class InfPcMapDependency:InfPcCompound{public readonly InfPcLiteral FromInstance;public readonly InfPcLiteral FromInstanceType;public readonly InfPcLiteral ToInstance;public readonly InfPcLiteral ToInstanceType;public const string NodeName="MapDependency";private static InfPcMapDependency.NodeFactory factory;private const long uniqueKey=639276723730802065L;public static InfPcMapDependency ReadFrom(XmlReader reader){InfPcLiteral fromInstance012=null;InfPcLiteral fromInstanceType013=null;InfPcLiteral toInstance014=null;InfPcLiteral toInstanceType015=null;for(int i=0;i<reader.AttributeCount;i++){reader.MoveToAttribute(i);InfPcLiteral value=InfPcEmit.Instance.LiteralFromString(reader.Value);switch(reader.Name){case "FROMINSTANCE":
fromInstance012=value;break;case "FROMINSTANCETYPE":
fromInstanceType013=value;break;case "TOINSTANCE":
toInstance014=value;break;case "TOINSTANCETYPE":
toInstanceType015=value;break;default:
throw new InvalidOperationException("Unexpected attribute "+reader.Name);}}reader.MoveToElement();if(reader.IsEmptyElement){reader.Read();}else {reader.ReadStartElement();reader.ReadEndElement();}return InfPcEmit.Instance.MapDependency(fromInstance012,fromInstanceType013,toInstance014,toInstanceType015);}public override void WriteTo(XmlWriter writer){writer.WriteStartElement("MAPDEPENDENCY");writer.WriteAttributeString("FROMINSTANCE",FromInstance.Value.AsString());writer.WriteAttributeString("FROMINSTANCETYPE",FromInstanceType.Value.AsString());writer.WriteAttributeString("TOINSTANCE",ToInstance.Value.AsString());writer.WriteAttributeString("TOINSTANCETYPE",ToInstanceType.Value.AsString());writer.WriteEndElement();}[ExcludeFromCodeCoverage]internal InfPcMapDependency(InfPcLiteral fromInstance016,InfPcLiteral fromInstanceType017,InfPcLiteral toInstance018,InfPcLiteral toInstanceType019):this(MemberValidation(fromInstance016,fromInstanceType017,toInstance018,toInstanceType019)?fromInstance016:null,fromInstanceType017,toInstance018,toInstanceType019,0){}
/// <summary>
/// Checks the members in parameter order, so the first null one is the one reported, with the
/// property name as the parameter name. It returns true or throws, so in the calling constructors
/// the ternary always yields fromInstance016 and its null branch is never taken; the ternary only
/// forces validation to run before the constructor chain assigns anything.
/// </summary>
[ExcludeFromCodeCoverage]private static bool MemberValidation(InfPcLiteral fromInstance016,InfPcLiteral fromInstanceType017,InfPcLiteral toInstance018,InfPcLiteral toInstanceType019)
{if((fromInstance016 == null)){throw new ArgumentNullException("FromInstance","InfPcMapDependency must not contain null members.");}else if((fromInstanceType017 == null)){throw new ArgumentNullException("FromInstanceType","InfPcMapDependency must not contain null members.");}else if((toInstance018 == null)){throw new ArgumentNullException("ToInstance","InfPcMapDependency must not contain null members.");}else if((toInstanceType019 == null)){throw new ArgumentNullException("ToInstanceType","InfPcMapDependency must not contain null members.");}return true;}
/// <summary>
/// Assigns the members without validation; the trailing int exists only to pick this overload apart
/// from the validating internal constructor with the same four literal parameters.
/// Serializer.CreateObject reaches this overload by passing 0, so deserialized nodes skip the null
/// checks.
/// </summary>
[ExcludeFromCodeCoverage]protected InfPcMapDependency(InfPcLiteral fromInstance016,InfPcLiteral fromInstanceType017,InfPcLiteral toInstance018,InfPcLiteral toInstanceType019,int __filler):
base((0))
{FromInstance=( fromInstance016 );FromInstanceType=( fromInstanceType017 );ToInstance=( toInstance018 );ToInstanceType=( toInstanceType019 );}
/// <summary>
/// Same validation as the location-free internal constructor, then chains to the protected overload
/// that takes the location first.
/// </summary>
[ExcludeFromCodeCoverage]internal InfPcMapDependency(InfPcLiteral fromInstance016,InfPcLiteral fromInstanceType017,InfPcLiteral toInstance018,InfPcLiteral toInstanceType019,ref LocationInfo locationInfo):
this(ref locationInfo,MemberValidation(fromInstance016,fromInstanceType017,toInstance018,toInstanceType019)?fromInstance016:null,fromInstanceType017,toInstance018,toInstanceType019){}
/// <summary>
/// Passes false to the same base constructor to which the error-node constructors pass their
/// isError flag, and the location-only overload passes true, so a node built here is not marked as
/// an error.
/// </summary>
[ExcludeFromCodeCoverage]protected InfPcMapDependency(ref LocationInfo locationInfo,InfPcLiteral fromInstance016,InfPcLiteral fromInstanceType017,InfPcLiteral toInstance018,InfPcLiteral toInstanceType019):
base(ref locationInfo,(false))
{FromInstance=( fromInstance016 );FromInstanceType=( fromInstanceType017 );ToInstance=( toInstance018 );ToInstanceType=( toInstanceType019 );}
[ExcludeFromCodeCoverage]protected InfPcMapDependency(ref LocationInfo locationInfo,bool isError):
base(ref locationInfo,(isError)){}[ExcludeFromCodeCoverage]protected internal InfPcMapDependency(Sequence<PlainAtom>  text):
base(( text)){}[ExcludeFromCodeCoverage]protected internal InfPcMapDependency(ref LocationInfo locationInfo):
base(ref locationInfo,(true)){}[ExcludeFromCodeCoverage]protected InfPcMapDependency(PlainAtom  node):
base(( node)){}[ExcludeFromCodeCoverage]protected override int AstType {get {return InfPcConstants.MapDependency;}}[ExcludeFromCodeCoverage]protected override int GetSlot( int index , ref Slot slot ){switch(index){case 0:return slot.Fill((ICompound)FromInstance);case 1:return slot.Fill((ICompound)FromInstanceType);case 2:return slot.Fill((ICompound)ToInstance);case 3:return slot.Fill((ICompound)ToInstanceType);default:throw new ArgumentException("Index out of bounds");}}[ExcludeFromCodeCoverage]protected override int SlotCount {get {return 4;}}[ExcludeFromCodeCoverage]public static Factory<InfPcMapDependency,InfPcMapDependency.Builder> Factory {get {return ( factory ) ?? ( factory = (new InfPcMapDependency.NodeFactory()) );}}[ExcludeFromCodeCoverage]public InfPcMapDependency Copy(InfPcLiteral fromInstance020 = null,InfPcLiteral fromInstanceType021 = null,InfPcLiteral toInstance022 = null,InfPcLiteral toInstanceType023 = null,ICopyTrackerTokenSource trackerTokenSource = null){InfPcMapDependency copy = ( InfPcEmit.Instance.CreateMapDependency(( fromInstance020 ) ?? ( FromInstance ),( fromInstanceType021 ) ?? ( FromInstanceType ),( toInstance022 ) ?? ( ToInstance ),( toInstanceType023 ) ?? ( ToInstanceType )) );TrackCopy( copy , trackerTokenSource );return copy;}
/// <summary>
/// Rebuilds the node from the four members after the replacer context has been applied to each one,
/// keeping the same order as the constructor parameters.
/// </summary>
[ExcludeFromCodeCoverage]protected override Compound Replace( ReplacerContext ctx )
{return InfPcEmit.Instance.CreateMapDependency(ctx.Apply(FromInstance),ctx.Apply(FromInstanceType),ctx.Apply(ToInstance),ctx.Apply(ToInstanceType));}
/// <summary>
/// Both error-node paths use constructors that assign no members. The location overload passes
/// isError as true to the base.
/// </summary>
[ExcludeFromCodeCoverage]private class NodeFactory:Factory<InfPcMapDependency,InfPcMapDependency.Builder>{protected override InfPcMapDependency CreateErrorNode( ref LocationInfo location ){return new InfPcMapDependency(ref location);}
protected override InfPcMapDependency CreateErrorNode(Sequence<PlainAtom>  text){return new InfPcMapDependency(text);}
/// <summary>
/// Returns a builder seeded with the given node as its origin, so building it again copies that
/// node.
/// </summary>
public override InfPcMapDependency.Builder CreateBuilder(InfPcMapDependency node){return new InfPcMapDependency.Builder(node);}}
/// <summary>
/// The export attribute registers this class as an ISerializerDelegate for composition. Key returns
/// the class's fixed uniqueKey constant.
/// </summary>
[ExcludeFromCodeCoverage][System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
internal class Serializer:Zenletia.Common.AST.Compound.CompoundSerializer<InfPcMapDependency>{public override long Key {get {return uniqueKey;}}
/// <summary>
/// The write order here must match the read order in CreateObject. Otherwise members would be
/// restored into the wrong slots.
/// </summary>
protected override void WriteChildren(InfPcMapDependency node, Zenletia.Common.Serialization.SerializerContext ctx){ctx.Write(node.FromInstance);ctx.Write(node.FromInstanceType);ctx.Write(node.ToInstance);ctx.Write(node.ToInstanceType);}
/// <summary>
/// Reads four values in the same order WriteChildren wrote them and casts each to InfPcLiteral, so
/// a value of another type throws InvalidCastException. The trailing 0 selects the non-validating
/// constructor.
/// </summary>
protected override InfPcMapDependency CreateObject(Zenletia.Common.Serialization.SerializerContext ctx){return new InfPcMapDependency((InfPcLiteral)ctx.Read(),(InfPcLiteral)ctx.Read(),(InfPcLiteral)ctx.Read(),(InfPcLiteral)ctx.Read(),0);}}
/// <summary>
/// A mutable staging area for a node's members. It can start empty or from an existing node, and
/// produces a new immutable node in BuildImpl.
/// </summary>
[ExcludeFromCodeCoverage]public new class Builder:CompoundBuilder<InfPcMapDependency>{
/// <summary>
/// When an origin is given, the constructor copies its four members into the staging fields. Each
/// property setter rejects null with ArgumentNullException. GetFromInstanceBuilder hands back a
/// nested builder bound to the fromInstance field by ref, so edits made through it land in this
/// builder.
/// </summary>
private BaseBuilder.Member<InfPcLiteral> fromInstance;private BaseBuilder.Member<InfPcLiteral> fromInstanceType;private BaseBuilder.Member<InfPcLiteral> toInstance;private BaseBuilder.Member<InfPcLiteral> toInstanceType;public Builder(InfPcMapDependency origin = null):
base(( origin)){ if((null != origin)){fromInstance.Value=( origin.FromInstance );fromInstanceType.Value=( origin.FromInstanceType );toInstance.Value=( origin.ToInstance );toInstanceType.Value=( origin.ToInstanceType );}}public override int TypeId {get {return InfPcConstants.MapDependency;}}public InfPcLiteral FromInstance {get {return fromInstance.Value;}set {fromInstance.SetValue(( value ) ?? throw new ArgumentNullException("value","FromInstance value can't be null."),this);}}public TBuilder GetFromInstanceBuilder<TNode,TBuilder>( IBuilderFactory<TNode,TBuilder>  factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>{return ((BaseBuilder. IBaseBuilder)this).GetBuilder<InfPcLiteral,TNode,TBuilder>(( factory ),ref fromInstance);}
/// <summary>
/// Stores a child builder for FromInstance in place of a fixed value.
/// </summary>
public void SetFromInstanceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral{fromInstance.SetBuilder(( IAstBuilder<InfPcLiteral> ) builder,this);}
/// <summary>
/// The lambda returns the field by ref, so the proxy reads and writes this builder's own
/// fromInstance rather than a copy of it.
/// </summary>
public MemberProxy<InfPcLiteral> GetFromInstanceSlot() {return BaseBuilder.CreateMemberProxy<InfPcMapDependency.Builder,InfPcLiteral>(this,( builder ) => ref builder.fromInstance);}
/// <summary>
/// Same pattern as FromInstance, applied to the fromInstanceType field.
/// </summary>
public InfPcLiteral FromInstanceType {get {return fromInstanceType.Value;}set {fromInstanceType.SetValue(( value ) ?? throw new ArgumentNullException("value","FromInstanceType value can't be null."),this);}}public TBuilder GetFromInstanceTypeBuilder<TNode,TBuilder>( IBuilderFactory<TNode,TBuilder>  factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>{return ((BaseBuilder. IBaseBuilder)this).GetBuilder<InfPcLiteral,TNode,TBuilder>(( factory ),ref fromInstanceType);}
public void SetFromInstanceTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral{fromInstanceType.SetBuilder(( IAstBuilder<InfPcLiteral> ) builder,this);}
public MemberProxy<InfPcLiteral> GetFromInstanceTypeSlot() {return BaseBuilder.CreateMemberProxy<InfPcMapDependency.Builder,InfPcLiteral>(this,( builder ) => ref builder.fromInstanceType);}
/// <summary>
/// Same pattern as FromInstance, applied to the toInstance field.
/// </summary>
public InfPcLiteral ToInstance {get {return toInstance.Value;}set {toInstance.SetValue(( value ) ?? throw new ArgumentNullException("value","ToInstance value can't be null."),this);}}public TBuilder GetToInstanceBuilder<TNode,TBuilder>( IBuilderFactory<TNode,TBuilder>  factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>{return ((BaseBuilder. IBaseBuilder)this).GetBuilder<InfPcLiteral,TNode,TBuilder>(( factory ),ref toInstance);}
public void SetToInstanceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral{toInstance.SetBuilder(( IAstBuilder<InfPcLiteral> ) builder,this);}
public MemberProxy<InfPcLiteral> GetToInstanceSlot() {return BaseBuilder.CreateMemberProxy<InfPcMapDependency.Builder,InfPcLiteral>(this,( builder ) => ref builder.toInstance);}
/// <summary>
/// Same pattern as FromInstance, applied to the toInstanceType field.
/// </summary>
public InfPcLiteral ToInstanceType {get {return toInstanceType.Value;}set {toInstanceType.SetValue(( value ) ?? throw new ArgumentNullException("value","ToInstanceType value can't be null."),this);}}public TBuilder GetToInstanceTypeBuilder<TNode,TBuilder>( IBuilderFactory<TNode,TBuilder>  factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>{return ((BaseBuilder. IBaseBuilder)this).GetBuilder<InfPcLiteral,TNode,TBuilder>(( factory ),ref toInstanceType);}
public void SetToInstanceTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral{toInstanceType.SetBuilder(( IAstBuilder<InfPcLiteral> ) builder,this);}
public MemberProxy<InfPcLiteral> GetToInstanceTypeSlot() {return BaseBuilder.CreateMemberProxy<InfPcMapDependency.Builder,InfPcLiteral>(this,( builder ) => ref builder.toInstanceType);}
/// <summary>
/// With an origin, the staged values go through Origin.Copy, so any null value falls back to the
/// origin's member, and the copy is tracked with CopyTrackerToken. Without an origin, MapDependency
/// receives the values as they are. An ArgumentNullException from it is rethrown through
/// GetMissingMemberException, which turns a missing member into the builder's own error.
/// </summary>
protected override InfPcMapDependency BuildImpl(){if(( null != Origin)){return Origin.Copy(fromInstance.GetValue(),fromInstanceType.GetValue(),toInstance.GetValue(),toInstanceType.GetValue(),CopyTrackerToken);}try{return InfPcEmit.Instance.MapDependency(fromInstance.GetValue(),fromInstanceType.GetValue(),toInstance.GetValue(),toInstanceType.GetValue());}catch( ArgumentNullException ex){throw GetMissingMemberException(ex);}}}}}
