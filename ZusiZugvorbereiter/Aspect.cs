namespace ZusiZugvorbereiter
{
  /// <summary>
  /// What the main window shows: nothing loaded yet, or a loaded train.
  /// </summary>
  public enum Aspect
  {
    NoTrain,
    Train
  }
}
