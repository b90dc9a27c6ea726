/*
 * Tracks per-run assessment state. A nesting counter marks the current object as embedded whenever
 * it is above zero, so Increase and Decrease calls must pair up. Open scopes are kept by Id:
 * reopening an Id replaces the earlier scope, and null scopes are ignored.
 */
using System.Collections.Generic;
using System.Linq;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.Assessment.AssessmentMode.Interfaces;

public class AssessmentState
{
	private int embeddedLevel;

	private Dictionary<string, AssessmentScope> Scopes { get; set; }

	public bool IsEmbeddedObject => embeddedLevel > 0;

	public AssessmentState()
	{
		Scopes = new();
	}

	public void IncreaseEmbeddedLevel()
	{
		embeddedLevel++;
	}

	public void DecreaseEmbeddedLevel()
	{
		embeddedLevel--;
	}

	public void OpenScope(AssessmentScope scope)
	{
		if (scope != null)
		{
			Scopes[scope.Id] = scope;
		}
	}

	public void CloseScope(string scopeId)
	{
		Scopes.Remove(scopeId);
	}

	public List<AssessmentScope> GetScopes()
	{
		return Scopes.Values.ToList();
	}
}
