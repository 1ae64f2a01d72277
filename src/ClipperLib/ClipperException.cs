/*
 * Exception type for the library's own errors; it carries only a message string.
 */
namespace ClipperLib
{
  internal class ClipperException : System.Exception
  {
    public ClipperException(string description) : base(description) { }
  }
}
