/*
 * Serializes a BEGIN DIALOG statement node by writing its ten children in slot order, and reads
 * them back in the same order to rebuild it. The Serializer is exported as an ISerializerDelegate
 * and identified by uniqueKey.
 */
namespace Miberia.Transact.Sql.Ast;

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using MNode = TSqlBeginDialogStatement;
using AST = Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

public partial class TSqlBeginDialogStatement
{
    /// <exclude/>
    private const long uniqueKey = 639276723842442454L;

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<MNode>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        protected override void WriteChildren(MNode node, SerializerContext ctx)
        {
            // The write order must match the read order in CreateObject exactly. Optional members
            // use their own Serialize and Option<T>.Read pair.
            ctx.Write(node.Begin);
            ctx.Write(node.Dialog);
            node.Conversation.Serialize(ctx);
            ctx.Write(node.DialogHandle);
            ctx.Write(node.From);
            ctx.Write(node.Service);
            ctx.Write(node.ServiceName);
            ctx.Write(node.ToService);
            node.OnContract.Serialize(ctx);
            node.BeginDialogWith.Serialize(ctx);
        }

        protected override MNode CreateObject(SerializerContext ctx)
        {
            // Passing __filler selects the protected constructor, which skips MemberValidation, so
            // a deserialized node is rebuilt without null checks.
            return new MNode(
                begin: (SqlKeyword)ctx.Read(),
                dialog: (TSqlKeyword)ctx.Read(),
                conversation: Option<TSqlKeyword>.Read(ctx),
                dialogHandle: (SqlName)ctx.Read(),
                from: (SqlKeyword)ctx.Read(),
                service: (TSqlKeyword)ctx.Read(),
                serviceName: (SqlName)ctx.Read(),
                toService: (TSqlBeginDialogToService)ctx.Read(),
                onContract: Option<TSqlOnContract>.Read(ctx),
                beginDialogWith: Option<TSqlBeginDialogWith>.Read(ctx),
                __filler: 0);
        }
    }
}
