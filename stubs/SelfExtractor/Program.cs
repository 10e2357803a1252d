// STAND-IN FOR: the maker's self-extracting update packages (Utils.HRAPIupd, Utils.HRInstaller),
// which the installer downloads, writes beside itself and starts with Process.Start; the API
// package leaves a folder "HRAPI" beside itself, which the installer then moves into the site.
//
//   SelfExtractor.exe                           (as a package) unpack the appended zip into HRAPI\
//                                               beside the package (created; files overwritten)
//   SelfExtractor.exe --pack <folder> <out.exe> write a package: this exe + the folder's contents
//
// Package layout: [extractor exe image][8 bytes "HRAPISFX"][8-byte little-endian zip length]
//                 [zip][zero padding up to 5 MiB]
// The payload sits right after the exe image (its end is read from the PE section table), not at
// the file's end, because the installer writes the package with File.OpenWrite, which does not
// truncate: a shorter package written over a longer one keeps the old tail. The padding is there
// because the installer refuses packages under 5 MiB (5_242_880 bytes).
using System.IO.Compression;
using System.Reflection;
using System.Text;

namespace SelfExtractor;

internal static class Program
{
    private static readonly byte[] Magic = Encoding.ASCII.GetBytes("HRAPISFX");
    private const long MinPackageSize = 5_242_880;

    private static int Main(string[] args)
    {
        try
        {
            var self = Assembly.GetEntryAssembly()!.Location;
            if (args.Length == 3 && args[0] == "--pack")
                return Pack(self, args[1], args[2]);
            if (args.Length == 0)
                return Extract(self, Path.Combine(Path.GetDirectoryName(self)!, "HRAPI"));
            Console.Error.WriteLine("usage: SelfExtractor.exe | SelfExtractor.exe --pack <folder> <output.exe>");
            return 2;
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("SelfExtractor: " + e.Message);
            return 1;
        }
    }

    /// <summary>End of the PE image: the furthest end of any section's raw data.</summary>
    private static long ImageEnd(byte[] file)
    {
        int pe = BitConverter.ToInt32(file, 0x3C);
        int sections = BitConverter.ToUInt16(file, pe + 6);
        int table = pe + 24 + BitConverter.ToUInt16(file, pe + 20);
        long end = 0;
        for (int i = 0; i < sections; i++)
        {
            int s = table + 40 * i;
            end = Math.Max(end, (long)BitConverter.ToUInt32(file, s + 20) + BitConverter.ToUInt32(file, s + 16));
        }
        return end;
    }

    private static int Extract(string self, string target)
    {
        byte[] file = File.ReadAllBytes(self);
        int start = (int)ImageEnd(file);
        if (file.Length < start + 16 || !file.Skip(start).Take(8).SequenceEqual(Magic))
            throw new InvalidDataException("no package appended to " + self);
        long length = BitConverter.ToInt64(file, start + 8);

        Directory.CreateDirectory(target);
        string root = Path.GetFullPath(target).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        int count = 0;
        using (var zip = new ZipArchive(new MemoryStream(file, start + 16, checked((int)length)), ZipArchiveMode.Read))
        {
            foreach (var entry in zip.Entries)
            {
                string dest = Path.GetFullPath(Path.Combine(root, entry.FullName.Replace('\\', '/')));
                if (!dest.StartsWith(root, StringComparison.Ordinal))
                    throw new InvalidDataException("entry outside the target folder: " + entry.FullName);
                if (entry.FullName.EndsWith("/") || entry.FullName.EndsWith("\\"))
                {
                    Directory.CreateDirectory(dest);
                    continue;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(dest)!);
                entry.ExtractToFile(dest, overwrite: true);
                count++;
            }
        }
        Console.WriteLine($"SelfExtractor: {count} files unpacked into {target}");
        return 0;
    }

    private static int Pack(string self, string folder, string output)
    {
        if (!Directory.Exists(folder))
            throw new DirectoryNotFoundException("folder not found: " + folder);
        byte[] me = File.ReadAllBytes(self);
        string tempZip = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".zip");
        try
        {
            ZipFile.CreateFromDirectory(folder, tempZip, CompressionLevel.Optimal, includeBaseDirectory: false);
            byte[] zip = File.ReadAllBytes(tempZip);
            using (var o = new FileStream(output, FileMode.Create, FileAccess.Write))
            {
                o.Write(me, 0, (int)ImageEnd(me)); // the bare extractor, even if this copy is a package
                o.Write(Magic, 0, Magic.Length);
                o.Write(BitConverter.GetBytes((long)zip.Length), 0, 8);
                o.Write(zip, 0, zip.Length);
                if (o.Length < MinPackageSize)
                    o.SetLength(MinPackageSize); // zero padding
            }
            Console.WriteLine($"SelfExtractor: package {output} ({new FileInfo(output).Length} bytes, zip {zip.Length} bytes)");
            return 0;
        }
        finally
        {
            File.Delete(tempZip);
        }
    }
}
