/*
 * A singleton component with an empty Start and no state of its own.
 */
using JetBrains.Annotations;

public class Daily : Singleton<Daily> {

  [UsedImplicitly]
  private void Start()
  {
  }
}
