/*
 * Stores messages under a long key, returns them as a list, and attaches them to a node.
 */
using Zenletia.Common.AST;
using System.Collections.Generic;

namespace Miberia.Snow.Common.Interfaces;

public interface ICommentManager
{
    void AddComment(long key, string message);
    List<string> GetComments(long key);
    ICompound GetNodeWithComments(ICompound node, long key, ToSnowContext ctx);
}
