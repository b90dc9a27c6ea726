using Zenletia.Common.Tools.Parser;

namespace Miberia.T12Data.Script.Parser
{
	public partial class Scanner : Zenletia.Common.Tools.Parser.Scanner
	{
		protected void SetScannerBehindT()
		{
			buffer.Pos = t.pos;
			NextCh();
			line = t.line; col = t.col; charPos = t.charPos;
			// Replays the current token's tlen characters from its start so they are added again.
			for (int i = 0; i < tlen; i++)
			{
				OnAddChCore();
				NextCh();
			}
		}

		private void CustomScan(ref int tstart)
		{
			int state = ScanState;
			if ((state & 0x20000000) != 0)
			{
				// Check for start of comment /*, -- or *
				if (ch == '/')
				{
					if (buffer.Peek() == '*')
					{
						ScanBlockCommentStart(ref tstart);
						return;
					}
				}
				else if (ch == '-' && buffer.Peek() == '-')
				{
					ScanLineComment(ref tstart);
					return;
				}
				else if (col == 1 && ch == '*')
				{
					ScanAsteriskLineComment(ref tstart);
					return;
				}
			}
			else if (state == InBlockComment)
			{
				ScanBlockCommentContinuation();
			}
		}

		private void OnNextToken()
		{
			int state = ScanState;
			if ((state & 0x20000000) != 0)
			{
				// Check for start of block comment /*
				if (t.kind == Tokens.BLOCKCOMMENTPART)
				{
					PushState(InBlockComment);
					return;
				}
			}
			else if (state == InBlockComment && t.kind == Tokens.BLOCKCOMMENT)
			{
				PopState();
			}
		}
	}
}
