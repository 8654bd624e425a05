/*
 * Turns a line-based text file into a list of key/value records. Each line loses any text after
 * '!' or ';' and anything before its first '$'. A $TMPLATE_PATH line sets the template path, and
 * $END_OF_RECORD closes the current record. Parse opens the file, lets parseDataFromSds rebuild
 * the shared record fields, then returns the list or throws when no record was closed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace velriZa2XLS
{
    class SdsParser
    {
        List<Dictionary<string, string>> dictlist;
        Dictionary<string, string> dict;
        /// <summary>
        /// Not reset between parses, so it keeps an earlier file's path if a later file has no
        /// $TMPLATE_PATH line.
        /// </summary>
        string templpath;
        internal List<Dictionary<string, string>> Parse(string path )
        {
            // FileShare.None makes the open fail if another handle to the file is already open.
            using(FileStream fs = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                if (fs == null)
                   throw new NullReferenceException("can`t read sds (" + path + ")");

                parseDataFromSds(fs);
                fs.Close();
                // Keys after the last $END_OF_RECORD never reach dictlist, so a file without that
                // marker counts as empty.
                if (dictlist.Count == 0)
                   throw new ArgumentNullException("can`t find any data in sds (" + path + ")");
                return dictlist;
            }
        }

        internal string GetTemplpath()
        {
            return templpath;
        }

        void parseDataFromSds(Stream loadstream)
        {
            dictlist = new List<Dictionary<string, string>>();
            dict = new Dictionary<string, string>();
            // Disposing the reader also closes the stream passed in by Parse.
            using (StreamReader sr = new StreamReader(loadstream, Encoding.Default))
            {
                dict = new Dictionary<string, string>();
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    var s = line.Trim();
                    if (s.Length == 0)
                        continue;

                    if (s.Contains("!"))
                        s = s.Substring(0, s.IndexOf("!"));

                    if (s.Contains(";"))
                        s = s.Substring(0, s.IndexOf(";"));

                    if (!s.Contains("$"))
                        continue;

                    // Keys therefore keep their leading '$'.
                    s = s.Substring(s.IndexOf('$'));
                    s = s.Trim();
                    if(s.StartsWith("$TMPLATE_PATH"))
                    {
                        // 13 is the length of "$TMPLATE_PATH"; surrounding double quotes are then
                        // stripped from the rest.
                        templpath = s.Remove(0, 13).Trim().Trim('\"');
                        continue;
                    }
                    else if(s.StartsWith("$END_OF_RECORD"))
                    {
                        dictlist.Add(dict);
                        dict = new Dictionary<string, string>();
                        continue;
                    }

                    List<string> buf;

                    if (s.Contains("'"))
                    {
                        // Example: "$NAME 'Foo bar'" splits into "$NAME", "Foo bar" and an empty
                        // part, giving key $NAME and value Foo bar.
                        buf = s.Split('\'').ToList();
                        for (int i = 0; i < buf.Count; i++)
                        {
                            buf[i] = buf[i].Trim(); 
                        }
                    }
                    else
                    {
                        // Only the first two tokens are used: "$A 1 2" stores key $A with value 1.
                        buf = s.Split(' ').ToList();
                        buf.RemoveAll(IsEmpty);
                    }
                    if (buf.Count == 0)
                        continue;

                    // A repeated key within one record is skipped; its first value is kept.
                    if (dict.Keys.Contains(buf[0]))
                        continue;

                    // A key with no value is stored with an empty string.
                    if (buf.Count == 1)
                        dict.Add(buf[0], string.Empty);
                    else
                        dict.Add(buf[0], buf[1]);
                }
                sr.Close();
            }


        }

        private static bool IsEmpty(string s)
        {
            return string.IsNullOrWhiteSpace(s);
        }
    }

}
