using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Feeds captured output to a <see cref="ILocalProcessReadinessDetector"/> and fires an action
/// exactly once when it declares readiness. The action runs outside the lock.
/// </summary>
internal sealed class ForegroundReadiness
{
  private ILocalProcessReadinessDetector _detector;
  private Action _onReady;
  private readonly Lock gate;
  private bool notified;

  public ForegroundReadiness(ILocalProcessReadinessDetector detector, Action onReady)
  {
    _detector = detector;
    _onReady = onReady;
    gate = new Lock();
  }

  public bool IsReady
  {
    get
    {
      using (gate.EnterScope())
      {
        return _detector.IsReady;
      }
    }
  }

  public void Observe(string line)
  {
    bool justReady;
    using (gate.EnterScope())
    {
      // The readiness check and the notified flag update happen under one lock, so only one caller
      // sees the transition and the action fires once.
      justReady = _detector.Observe(line) && !notified;
      notified |= justReady;
    }

    if (justReady)
    {
      // The callback is invoked outside the lock so it cannot deadlock by calling back into
      // Observe or IsReady.
      _onReady?.Invoke();
    }
  }
}
