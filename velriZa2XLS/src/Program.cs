using Excel = Microsoft.Office.Interop.Excel;
using System;

namespace velriZa2XLS
{
    class Program
    {
        static void Main()
        {
            // GetCommandLineArgs puts the executable path in args[0], so the array is never empty
            // and the file path is args[1].
            string[] args = Environment.GetCommandLineArgs();
            string path = null;
            if (args.Length == 0)
            { 
                Console.WriteLine("null args");
                Console.ReadKey();
                Environment.Exit(0);
            }
            else
                Console.WriteLine("sds file path:");

            if (args.Length > 1)
            {
               path = args[1];
            }
            else
            {
                // With no argument the path is read from the console; an empty entry ends the
                // program.
                path = Console.ReadLine();
                if (path.Length == 0)
                {
                    Console.WriteLine("empty path");
                    Console.ReadKey();
                    Environment.Exit(0);
                }
            }
            
            Console.WriteLine(".............>");
            Console.WriteLine("filepath:  " + path);

            // Excel is started before conversion so the finally block can always call Quit, even
            // when conversion throws.
            Excel.Application excelapp = new Excel.Application();
            try
            {

                XlsMaker maker = new XlsMaker(excelapp);
                maker.ConvertToXls(path);
            }
            catch(NullReferenceException nex)
            {
                Logger.writeException(nex);
            }
            catch(ArgumentNullException arex)
            {
                Logger.writeException(arex);
            }
            catch(System.IO.FileNotFoundException fex)
            {
                Logger.writeException(fex);
            }
            catch(Exception ex)
            {
                Logger.writeUnhandledException(ex);
            }
            finally
            {
                excelapp.Quit();
            }
        }
    }
}
