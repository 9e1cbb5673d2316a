// Stand-in for the config update server that CheckConfig asks for a new config package.
// At start it zips the given folder of config files into <folder>.zip and takes the MD5 and size
// of that file. It answers each POST by comparing the product_version of the request with the
// package version it was given, and serves the package file on GET. Binds 127.0.0.1 only.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace UpdateServer
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: UpdateServer <config folder> <package version> <port>");
                Environment.Exit(2);
            }
            string folder = Path.GetFullPath(args[0]).TrimEnd(Path.DirectorySeparatorChar);
            Version version = new Version(args[1]);
            string prefix = "http://127.0.0.1:" + int.Parse(args[2]) + "/";

            // build the package and take its hash and size
            string package = folder + ".zip";
            File.Delete(package);
            ZipFile.CreateFromDirectory(folder, package);
            string hash;
            using (MD5 md5 = MD5.Create())
            using (FileStream fs = File.OpenRead(package))
            {
                hash = BitConverter.ToString(md5.ComputeHash(fs)).Replace("-", "").ToLowerInvariant();
            }
            long size = new FileInfo(package).Length;
            string packagePath = "/" + Path.GetFileName(package);

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Serving {0} as version {1} on {2}", package, args[1], prefix);

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                HttpListenerResponse response = context.Response;
                byte[] body;
                try
                {
                    if (context.Request.HttpMethod == "POST")
                    {
                        // newer package than the requested version: announce it
                        string request = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                        Version requested = new Version((string)JObject.Parse(request)["product_info"]["products"][0]["product_version"]);
                        JObject answer = new JObject { ["data_exist"] = version > requested };
                        if (version > requested)
                        {
                            answer["update_info"] = new JObject
                            {
                                ["latest_version"] = args[1],
                                ["update_url"] = prefix.TrimEnd('/') + packagePath,
                                ["update_hash"] = hash,
                                ["update_size"] = size,
                            };
                        }
                        response.ContentType = "application/json";
                        body = Encoding.UTF8.GetBytes(answer.ToString());
                    }
                    else if (context.Request.Url.AbsolutePath == packagePath)
                    {
                        body = File.ReadAllBytes(package);
                    }
                    else
                    {
                        response.StatusCode = 404;
                        body = new byte[0];
                    }
                }
                catch (Exception ex)
                {
                    response.StatusCode = 400;
                    body = Encoding.UTF8.GetBytes(ex.Message);
                }
                Console.WriteLine("{0} {1} -> {2}", context.Request.HttpMethod, context.Request.Url.AbsolutePath, response.StatusCode);
                response.OutputStream.Write(body, 0, body.Length);
                response.Close();
            }
        }
    }
}
