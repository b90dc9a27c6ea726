#if NETFRAMEWORK
using Ast.Common;
#else
using Zenletia.Common.AST;
#endif
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.Common.Collections;

namespace Miberia.AnsiSql.Parser
{
    /// <summary>
    /// Custom comments parser filter.
    /// </summary>
    public class CommentsFilter : Zenletia.Common.Tools.Parser.CommentsFilter
    {
        protected internal CommentsFilter(SqlParser parser) : base(parser, false) { }

        protected InputSection currentSection = new InputSection();


        protected override void Init()
        {
            base.Init();

            currentSection.Comments?.Clear();
        }

        protected override bool FilterTokens(ref Token tk, Zenletia.Common.Tools.Parser.Scanner scanner)
        {
            List<(string text, LocationInfo loc)> multiLineCmts = null;
            do
            {
                if (ProcessCommentsTokens(ref tk, scanner, ref multiLineCmts))
                    return true;
            }
            while (scanner.Next(ref tk));
            return false;
        }

        protected bool ProcessCommentsTokens(ref Token tk, Zenletia.Common.Tools.Parser.Scanner scanner, ref List<(string text, LocationInfo loc)> lines)
        {
            LocationInfo linfo = default;

            switch (tk.kind)
            {
                case 20003:
                    if (lines == null)
                        lines = new List<(string text, LocationInfo loc)>();
                    lines.Add((tk.val, CreateLocationInfo(tk, ref linfo, false)));
                    break;
                case 20002:
                    if (lines == null || lines.Count == 0)
                    {
                        currentSection.AddComment(CreateBlockComment(new[] { (tk.val, CreateLocationInfo(tk, ref linfo, false)) }));
                    }
                    else
                    {
                        lines.Add((tk.val, CreateLocationInfo(tk, ref linfo, false)));
                        currentSection.AddComment(CreateBlockComment(lines.ToArray()));
                        lines.Clear();
                    }
                    break;
                case 20004:
                    currentSection.AddComment(CreateLineComment(tk.val, CreateLocationInfo(tk, ref linfo, false)));
                    break;
                case 688:
                    currentSection.AddComment(new SqlWhitespace(SpecialWhitespace.NormalizeToAscii(tk.val), ref CreateLocationInfo(tk, ref linfo, false)));
                    break;
                default:
                    return true;
            }
            return false;
        }

        protected override bool SetTokenComments(Token tk, bool isLast)
        {

            var arr = currentSection.Comments;

            if (arr != null && arr.Count > 0)
            {
                return SetComments(tk, arr, 0, isLast, (cmt) =>
                {
                    return false;
                });
            }

            return false;
        }

        public override Sequence<IComment>[] GetAllComments()
        {
            var arr = currentSection.Comments;
            if (arr == null || arr.Count == 0) return null;

            Sequence<IComment> secInfoScriptFiles = null;
            return new Sequence<IComment>[] { arr.ToCmtSeq(0, arr.Count), secInfoScriptFiles, secInfoScriptFiles, secInfoScriptFiles };
        }
        protected override void AppendComment(TokenTextStore store, IComment comment)
        {
        }

        protected class InputSection
        {
            public ArrayList<IComment> Comments;

            public void AddComment(IComment cmt)
            {
                if (Comments == null)
                {
                    Comments = new ArrayList<IComment>();
                }
                Comments.Add(cmt);
            }

            public void AddComments(ArrayList<IComment> cmts)
            {
                if ((cmts == null))
                {
                    return;
                }
                if ((this.Comments == null))
                {
                    this.Comments = new ArrayList<IComment>();
                }
                this.Comments.AddRange(cmts);
            }
        }
    }
}
