/*
 * Word-wraps text by turning spaces into newlines, so each line fits within a given width wherever
 * a space allows it.
 */
using System.Text;

public class StringUtil
{
    public static string LineBreak(string s, int width)
    {
        var newString = new StringBuilder();

        while (s.Length > width)
        {
            // Searches backward from index width for a space: "aaa bbb ccc" at width 5 breaks at
            // index 3, then at index 3 again, giving three lines. If there is no space, the rest
            // is appended unbroken.
            int lastIndexOf = s.LastIndexOf(' ', width);

            if(lastIndexOf >= 0)
            {
                newString.Append(s.Substring(0, lastIndexOf) + '\n');
                s = s.Substring(lastIndexOf + 1, s.Length - (lastIndexOf + 1));
            }
            else
            {
                break;
            }
        }
        newString.Append(s);
        return newString.ToString();
    }
}
