// Stand-in for the オンライン資格確認 terminal's 連携アプリ and the services behind it (the オンライン
// 資格確認等システム and the 電子処方箋管理サービス), not the real ones. A program of its own, for tests
// and trials of RPPMAN on this machine.
//
// It watches the request folder (資格確認_連携要求Folder of RPPCFG) for {API識別ID}_{code}.xml,
// reads each request, answers it into the result folder (資格確認_連携結果Folder) as
// {result API識別ID}_{code}.xml, .pdf or, for a request it cannot read, .err, and deletes the
// request. It does the work on a small register kept in its own XML data file (register.xml
// beside it is a sample): 資格確認 by card and birth date against the confirmation date (valid,
// invalid, lost with a newer qualification, not found, several found; the limit certificate only
// with consent), drug information as a small PDF or XML from the registered dispensing results,
// and the 電子処方箋 messages with the state moves the service allows (受付 by access code and
// person, 受付取消, 回収 and its UNDO, 調剤結果 登録/変更/取消 with new ids, the list and the fetch
// by registration time, 重複投薬等チェック against the registered results). Prescriptions carry a
// signature made with a key of this process (stubs/ESigHPKI/XmlSignature.cs).
//
//   mono OQS.exe --data register.xml --request DIR --result DIR [--face DIR] [--pharmacy CODE]
//
// Commands on standard input (the face-recognition card reader, on demand):
//   face PERSON-ID      writes OQSsiquc01res_{code}.xml (today's qualification) into --face
//   face-rx PERSON-ID   accepts the person's issued prescriptions for the pharmacy (the code of
//                       the last request, or --pharmacy) and writes EPSsiPIR08res_{code}.xml each
//   quit
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace OQS
{
	static class Program
	{
		static int faceCount;

		static int Main(string[] args)
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

			var options = new Dictionary<string, string>();
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				options[args[i].TrimStart('-')] = args[i + 1];
			}
			if (!options.ContainsKey("data") || !options.ContainsKey("request") || !options.ContainsKey("result"))
			{
				Console.Error.WriteLine("usage: mono OQS.exe --data register.xml --request DIR --result DIR [--face DIR] [--pharmacy CODE]");
				return 2;
			}
			var register = new Register(options["data"]);
			var service = new Service(register);
			options.TryGetValue("pharmacy", out var pharmacy);
			options.TryGetValue("face", out var faceFolder);
			var requestFolder = options["request"];
			var resultFolder = options["result"];

			var commands = new BlockingCollection<string>();
			var reader = new Thread(() =>
			{
				string line;
				while ((line = Console.In.ReadLine()) != null)
				{
					commands.Add(line.Trim());
				}
			}) { IsBackground = true };
			reader.Start();

			Console.WriteLine($"OQS stand-in: watching {requestFolder}");
			while (true)
			{
				foreach (var file in Directory.GetFiles(requestFolder, "*.xml").OrderBy(x => x))
				{
					Handle(service, file, resultFolder);
				}
				while (commands.TryTake(out var command))
				{
					var words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					if (words.Length == 0)
						continue;
					if (words[0] == "quit")
						return 0;
					Command(register, service, words, faceFolder, pharmacy ?? service.LastInstitutionCode);
				}
				Thread.Sleep(100);
			}
		}

		/// <summary>
		/// 要求1件に答え、要求ファイルを消す
		/// </summary>
		static void Handle(Service service, string file, string resultFolder)
		{
			var name = Path.GetFileName(file);
			var match = Regex.Match(name, @"^([A-Za-z0-9]+)_(.+)\.xml$");
			string text;
			try
			{
				text = File.ReadAllText(file);
			}
			catch (IOException)
			{
				return; // still being written: next round
			}
			if (!match.Success)
			{
				Console.WriteLine($"{name}: not a request name, removed");
				File.Delete(file);
				return;
			}
			var api = match.Groups[1].Value;
			var code = match.Groups[2].Value;
			Answer answer;
			try
			{
				answer = service.Process(api, text);
			}
			catch (Exception e)
			{
				// A fault of the stand-in itself still answers, so the caller does not wait forever.
				Console.Error.WriteLine(e);
				answer = Service.Error("EOQS0009", "連携アプリの内部エラーです。" + e.Message);
			}
			var resultApi = api.EndsWith("req") ? api.Substring(0, api.Length - 3) + "res" : api + "res";
			var resultName = $"{resultApi}_{code}{answer.Extension}";
			Write(resultFolder, resultName, answer.Content);
			File.Delete(file);
			Console.WriteLine($"{name} -> {resultName}");
		}

		/// <summary>
		/// 一時ファイルに書いてから名前を変える(読む側は書きかけを見ない)
		/// </summary>
		static void Write(string folder, string name, byte[] content)
		{
			var path = Path.Combine(folder, name);
			File.WriteAllBytes(path + ".tmp", content);
			if (File.Exists(path))
				File.Delete(path);
			File.Move(path + ".tmp", path);
		}

		static void Command(Register register, Service service, string[] words, string faceFolder, string pharmacy)
		{
			if (words.Length < 2 || (words[0] != "face" && words[0] != "face-rx"))
			{
				Console.WriteLine("commands: face PERSON-ID | face-rx PERSON-ID | quit");
				return;
			}
			var person = register.Person(words[1]);
			if (faceFolder == null || person == null)
			{
				Console.WriteLine(faceFolder == null ? "no --face folder" : $"no person {words[1]}");
				return;
			}
			var code = $"{DateTime.Now:yyyyMMddHHmmss}{Interlocked.Increment(ref faceCount):0000}";
			if (words[0] == "face")
			{
				// The card is read at the terminal, with the patient's consent to the limit certificate.
				var xml = service.Qualification(new List<XElement> { person }, DateTime.Today, pharmacy ?? "", true);
				Write(faceFolder, $"OQSsiquc01res_{code}.xml", Service.Xml(xml).Content);
				Console.WriteLine($"face {words[1]} -> OQSsiquc01res_{code}.xml");
				return;
			}
			if (pharmacy == null)
			{
				Console.WriteLine("no pharmacy yet: give --pharmacy or send a request first");
				return;
			}
			var n = 0;
			foreach (var rx in register.Prescriptions.Where(x => Register.Attr(x, "Person") == words[1] && Register.Attr(x, "Status") == "Issued").ToList())
			{
				service.Accept(rx, pharmacy);
				var xml = new XElement("XmlMsg",
					new XElement("MessageHeader", new XElement("SegmentOfResult", "1"), new XElement("CharacterCodeIdentifier", "0")),
					service.PrescriptionBody(rx));
				var name = $"EPSsiPIR08res_{code}{++n:00}.xml";
				Write(faceFolder, name, Service.Xml(xml).Content);
				Console.WriteLine($"face-rx {words[1]} -> {name}");
			}
		}
	}
}
