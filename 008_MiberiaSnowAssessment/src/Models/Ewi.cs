using Miberia.Snow.Issues;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment.Decorations;

namespace Miberia.Snow.Assessment.Models;

public class Ewi : INotificationItem
{
    public Ewi()
    {
    }

    public Ewi(CommentPos position, IssueName issueName, string sessionId, string migrationId, int line, int column, long codeUnitKey, ImmutableList<long> topLevelObjectKeys, ImmutableList<object>? arguments = null) 
    {
        Position = position;
        IssueName = issueName;
        SessionId = sessionId;
        MigrationId = migrationId;
        Line = line;
        Column = column;
        CodeUnitKey = codeUnitKey;
        TopLevelObjectKeys = topLevelObjectKeys;
        EwiDescriptionArguments = arguments ?? null;
    }

    public CommentPos Position { get; private set; }
    public IssueName IssueName { get; private set; }
    public string SessionId { get; private set; }
    public string MigrationId { get; private set; }

    public string NodeType { get; set; }

    public string Code { get; set; }
    public string ProjectId { get => string.Empty; set { } }
    public string FileId { get; set; }
    public int Line { get; set; }
    public int Column { get; set; }
    public ReadOnlyCollection<object> MessageArgs => new ReadOnlyCollection<object>(EwiInfoBuilder?.BuildAsArray() ?? Array.Empty<object>());
    public long? CodeUnitKey { get; private set; }
    public ImmutableList<object>? EwiDescriptionArguments { get; private set; }
    public ImmutableList<long> TopLevelObjectKeys { get; private set; }
    public IAst? OriginalNode { get; private set; }
    public bool ShouldMarkWithEmbeddedStatus { get; private set; }
    internal EwiInfo.Builder? EwiInfoBuilder { get; private init; }
    

    public class Builder
    {
        public Builder(Ewi ewi)
        {
            IssueName = ewi.IssueName;
            SessionId = ewi.SessionId;
            MigrationId = ewi.MigrationId;
            Line = ewi.Line;
            Position = ewi.Position;
            Column = ewi.Column;
            NodeType = ewi.NodeType;
            EwiDescriptionArguments = ewi.EwiDescriptionArguments;
            OriginalNode = ewi.OriginalNode;
            ShouldMarkWithEmbeddedStatus = ewi.ShouldMarkWithEmbeddedStatus;
            Code = ewi.Code;
            FileId = ewi.FileId;
            TopLevelObjectKeys = ewi.TopLevelObjectKeys;
            CodeUnitKey = ewi.CodeUnitKey;
            EwiInfoBuilder = ewi.EwiInfoBuilder;
        }
        public Builder(IAst node, IEwiProcessorContext ctx)
        {
            AstSourceBuilder source = ctx.CurrentItem.SourceBuilder;
            Location location = default;
            node.GetLocation(source.Origin.GetLocatorToken(), ref location);
            CodeUnitInformation? unit = ctx.CodeUnitInformationHierarchy.GetHighestCodeUnit();
            FileId = AssessmentDecorations.GetItemName(source) ?? source.Name;
            Line = location.Line + ctx.EmbeddedCodeStartLine;
            Column = location.Column;
            NodeType = node.GetType().ToString();
            TopLevelObjectKeys = [.. ctx.CodeUnitInformationHierarchy.GetCodeUnits().Select(unit => unit.Key)];
            OriginalNode = node;
            CodeUnitKey = unit?.Key ?? null;
        }

        public CommentPos Position { private get; set; }
        public IssueName IssueName { private get; set; }
        public string SessionId { private get; set; } = string.Empty;
        public string MigrationId { private get; set; } = string.Empty;
        public string NodeType { private get; set; }
        public string Code { private get; set; } = string.Empty;
        public string FileId { private get; set; }
        public int? Line { private get; set; }
        public int? Column { private get; set; }
        public IEnumerable<object>? EwiDescriptionArguments { private get; set; }
        public long? CodeUnitKey { private get; set; }
        public ImmutableList<long> TopLevelObjectKeys { private get; set; }
        public IAst? OriginalNode { private get; set; }
        public bool ShouldMarkWithEmbeddedStatus { private get; set; }
        public EwiInfo.Builder? EwiInfoBuilder { private get; set; }
        public Ewi Build()
        {
            return new Ewi(){ 
                Code = Code, 
                Position = Position, 
                IssueName = IssueName, 
                SessionId = SessionId, 
                MigrationId = MigrationId, 
                Line = Line ?? -1,
                Column = Column ?? -1, 
                EwiDescriptionArguments = EwiDescriptionArguments?.ToImmutableList() ?? ImmutableList<object>.Empty, 
                FileId = FileId,
                NodeType = NodeType,
                OriginalNode = OriginalNode,
                ShouldMarkWithEmbeddedStatus = ShouldMarkWithEmbeddedStatus,
                TopLevelObjectKeys = TopLevelObjectKeys,
                CodeUnitKey = CodeUnitKey,
                EwiInfoBuilder = EwiInfoBuilder
            };
        }
    }

    [Export(typeof(ISerializerDelegate))]
    public class EwiSerializer : SerializerDelegate<Ewi>
    {
        public override long Key => 637766361376233991L;

        protected override Ewi CreateObject(SerializerContext ctx) => new Ewi();

        protected override void Deserialize(Ewi ewi, SerializerContext ctx)
        {
            ewi.Position = (CommentPos)ctx.Read();
            ewi.IssueName = (IssueName)ctx.ReadPacked();
            ewi.SessionId = (string)ctx.Read();
            ewi.MigrationId = (string)ctx.Read();
            ewi.Line = (int)ctx.Read();
            ewi.Column = (int)ctx.Read();
            ewi.TopLevelObjectKeys = ctx.ReadCollection(n => new List<long>(), (int i, List<long> set, SerializerContext ctx2) => {
                set.Add(ctx2.Reader.ReadInt64());
            })?.ToImmutableList();
            ewi.CodeUnitKey = (long?)ctx.Read();
            ewi.NodeType = (string)ctx.Read();
            ewi.Code = (string)ctx.Read();
            ewi.FileId = (string)ctx.Read();
            ewi.EwiDescriptionArguments = ctx.ReadCollection(n => new List<object>(), (int i, List<object> set, SerializerContext ctx2) => {
                set.Add(ctx2.Reader.ReadString());
            })?.ToImmutableList();
            ewi.OriginalNode = (IAst)ctx.Read();
            ewi.ShouldMarkWithEmbeddedStatus = (bool)ctx.Read();
        }

        protected override void Serialize(Ewi ewi, SerializerContext ctx)
        {
            ctx.Write(ewi.Position);
            ctx.WritePacked((uint)ewi.IssueName);
            ctx.Write(ewi.SessionId);
            ctx.Write(ewi.MigrationId);
            ctx.Write(ewi.Line);
            ctx.Write(ewi.Column);
            ctx.Write(ewi.TopLevelObjectKeys, (item, ctx2) => ctx2.Writer.Write(item));
            ctx.Write(ewi.CodeUnitKey);
            ctx.Write(ewi.NodeType);
            ctx.Write(ewi.Code);
            ctx.Write(ewi.FileId);
            ctx.Write(ewi.EwiDescriptionArguments, (item, ctx2) => ctx2.Writer.Write(item.ToString() ?? string.Empty));
            ctx.Write(ewi.OriginalNode);
            ctx.Write(ewi.ShouldMarkWithEmbeddedStatus);
        }
    }
}
