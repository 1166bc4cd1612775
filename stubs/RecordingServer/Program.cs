// A stand-in for the recording server, which can't be had here; not the real server. A console
// program on HttpListener at the address it is given that takes the uploader's two POSTs,
// deserializes them into the DataTransfer DTOs, validates them with their DataAnnotations and
// stores each accepted body in the folder it is given: <folder>/<recordingId>/recording.json,
// then step_<order>.json. It answers 201, 400 for a body that fails, 404 for steps of a recording
// it was not sent. Usage: RecordingServer.exe http://127.0.0.1:5080/ <folder>
using System;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using ZensaTro.Common.DataTransfer.DTO.Recording;

namespace ZensaTro.Stubs.RecordingServer
{
    public static class Program
    {
        /// <summary>
        /// The uploader names each action's DTO type.
        /// </summary>
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
            {TypeNameHandling = TypeNameHandling.Auto};

        private static readonly Regex StepsPath = new Regex("^/api/recordings/([^/]+)/steps$");

        public static void Main(string[] args)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(args[0]);
            listener.Start();
            Console.WriteLine($"Listening at {args[0]}, storing in {args[1]}");

            while (true)
            {
                var context = listener.GetContext();
                context.Response.StatusCode = Handle(context.Request, args[1]);
                Console.WriteLine($"{context.Request.HttpMethod} {context.Request.Url.AbsolutePath} {context.Response.StatusCode}");
                context.Response.Close();
            }
        }

        private static int Handle(HttpListenerRequest request, string folder)
        {
            string body;
            using (var reader = new StreamReader(request.InputStream, request.ContentEncoding))
                body = reader.ReadToEnd();

            if (request.HttpMethod != "POST")
                return 404;

            if (request.Url.AbsolutePath == "/api/recordings")
            {
                var recording = Read<RecordingCreateDto>(body);
                if (!IsValid(recording))
                    return 400;

                var recordingFolder = Path.Combine(folder, recording.RecordingId.ToString());
                Directory.CreateDirectory(recordingFolder);
                File.WriteAllText(Path.Combine(recordingFolder, "recording.json"), body);
                return 201;
            }

            var steps = StepsPath.Match(request.Url.AbsolutePath);
            if (!steps.Success || !Guid.TryParse(steps.Groups[1].Value, out var recordingId))
                return 404;

            var stepsFolder = Path.Combine(folder, recordingId.ToString());
            if (!Directory.Exists(stepsFolder))
                return 404;

            var step = Read<StepCreateDto>(body);
            if (!IsValid(step) || !step.Actions.All(IsValid))
                return 400;

            File.WriteAllText(Path.Combine(stepsFolder, $"step_{step.Order}.json"), body);
            return 201;
        }

        private static T Read<T>(string body) where T : class
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(body, Settings);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        private static bool IsValid(object dto)
        {
            return dto != null && Validator.TryValidateObject(dto, new ValidationContext(dto), null, true);
        }
    }
}
