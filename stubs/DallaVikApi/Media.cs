// Stand-in for the DallaVik API server: the media it serves (silent WAV audio, the appointment guide PDF, a 1x1 image), made at run time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DallaVikApi
{
    public static class Media
    {
        /// <summary>Silent 8 kHz 8-bit mono PCM; a male voice file and a female one differ only in their media id.</summary>
        public static byte[] SilentWav(int seconds)
        {
            const int rate = 8000;
            var samples = rate * Math.Max(1, seconds);
            using var ms = new MemoryStream();
            using var w = new BinaryWriter(ms);
            w.Write(Encoding.ASCII.GetBytes("RIFF"));
            w.Write(36 + samples);
            w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            w.Write(16);
            w.Write((short)1);
            w.Write((short)1);
            w.Write(rate);
            w.Write(rate);
            w.Write((short)1);
            w.Write((short)8);
            w.Write(Encoding.ASCII.GetBytes("data"));
            w.Write(samples);
            var silence = new byte[samples];
            Array.Fill(silence, (byte)128);
            w.Write(silence);
            w.Flush();
            return ms.ToArray();
        }

        /// <summary>A one-page PDF with the given lines of text.</summary>
        public static byte[] Pdf(IEnumerable<string> lines)
        {
            var text = new StringBuilder("BT /F1 14 Tf 50 780 Td 18 TL\n");
            foreach (var line in lines)
            {
                text.Append('(').Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") '\n");
            }
            text.Append("ET");
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                $"<< /Length {text.Length} >>\nstream\n{text}\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (var i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }
            var xref = pdf.Length;
            pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
            foreach (var offset in offsets)
            {
                pdf.Append($"{offset:D10} 00000 n \n");
            }
            pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        /// <summary>A 1x1 grey PNG, for the article images the app loads by URL.</summary>
        public static readonly byte[] Png = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGM4AAAAwgDBUl5XUQAAAABJRU5ErkJggg==");
    }
}
