using System;
using System.Threading;

namespace Dallaza.Example
{
    // Downloads URL to PATH, then prints the file's SHA-256 and its words, one a line.
    public class Program
    {
        public static void Main(string[] args)
        {
            ManualResetEventSlim done = new ManualResetEventSlim();
            Web.Begin(args[0]).GetFile(args[1], progress => done.Set());
            done.Wait();
            Console.WriteLine(FileReader.getSHA256(args[1]));
            foreach (string word in StringSplitter.Split(FileReader.Begin(args[1]).ToString(), new char[] { ' ', '\r', '\n' }))
                Console.WriteLine(word);
        }
    }
}
