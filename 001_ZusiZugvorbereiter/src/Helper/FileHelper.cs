namespace ZusiZugvorbereiter.Helper
{
  internal class FileHelper
  {
    /// <summary>
    /// Löscht eine Datei, falls sie existiert. Ansonsten passiert nichts.
    /// Alle auftretenden Exceptions werden ignoriert.
    /// </summary>
    public static void SafeDelete(string filename)
    {
      try
      {
        // The existence check avoids an exception in the common case; a race or access problem is
        // swallowed by the catch.
        if (System.IO.File.Exists(filename))
          System.IO.File.Delete(filename);
      }
      catch
      {
        // Wir ignorieren auftretende Exceptions.
      }
    }
  }
}
