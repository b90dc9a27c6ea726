/*
 * Records one place where a sequence CURRVAL or NEXTVAL expression appears: the expression node,
 * the chain of (parent, child index) steps that leads to it, and the statement that encloses it.
 * The nested serializer delegate writes Expr, the path parents, the path indices and Statement,
 * and reads them back in that same order. The tuple path is stored as two parallel lists and
 * zipped back together on read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    public class OraSequenceCurrvalOccurrence
    {
        /// <summary>
        /// Used by the serializer's CreateObject; Path starts as an empty list so it is non-null
        /// until Deserialize replaces it.
        /// </summary>
        public OraSequenceCurrvalOccurrence() { Path = new List<(ICompound, int)>(); }

        public OraSequenceCurrvalOccurrence(
            OraSeqCurrvalNextvalExpr expr,
            IReadOnlyList<(ICompound Parent, int Index)> path,
            ICompound statement)
        {
            Expr = expr;
            Path = path;
            Statement = statement;
        }

        public OraSeqCurrvalNextvalExpr Expr { get; private set; }

        public IReadOnlyList<(ICompound Parent, int Index)> Path { get; private set; }

        public ICompound Statement { get; private set; }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class OraSequenceCurrvalOccurrenceSerializer : SerializerDelegate<OraSequenceCurrvalOccurrence>
        {
            public override long Key => 639412233445566790L;

            protected override OraSequenceCurrvalOccurrence CreateObject(SerializerContext ctx)
            {
                return new OraSequenceCurrvalOccurrence();
            }

            protected override void Serialize(OraSequenceCurrvalOccurrence node, SerializerContext ctx)
            {
                ctx.Write(node.Expr);
                // Tuples are not written directly: a path [(A,0),(B,3)] is written as the list
                // [A,B] followed by [0,3].
                ctx.Write(node.Path.Select(step => step.Parent).ToList());
                ctx.Write(node.Path.Select(step => step.Index).ToList());
                ctx.Write(node.Statement);
            }

            protected override void Deserialize(OraSequenceCurrvalOccurrence node, SerializerContext ctx)
            {
                node.Expr = (OraSeqCurrvalNextvalExpr)ctx.Read();
                var parents = (IList<ICompound>)ctx.Read();
                var indices = (IList<int>)ctx.Read();
                // Pairs the two lists by position, sized from parents. The indices list must hold
                // at least parents.Count entries, which holds when both lists were written from
                // the same Path.
                var path = new List<(ICompound Parent, int Index)>(parents.Count);
                for (int i = 0; i < parents.Count; i++)
                {
                    path.Add((parents[i], indices[i]));
                }
                node.Path = path;
                node.Statement = (ICompound)ctx.Read();
            }
        }
    }
}
