// Stages a recording as the recorder does, for the uploader to send: three steps through DiskStore
// as an IRecorderStore, under the local application data folder that the uploader reads. Prints
// the recording's id. Opening a recording wipes any recording staged before it.
using System;
using System.Collections.Generic;
using System.Drawing;
using ZensaTro.DeviceInput.Interface;
using ZensaTro.Recorder;
using ZensaTro.Recorder.Keyboard.Actions;
using ZensaTro.Recorder.LocalStorage;
using ZensaTro.Recorder.Model;
using ZensaTro.Recorder.Mouse;

namespace ZensaTro.Examples.StageRecording
{
    public static class Program
    {
        public static void Main()
        {
            var recordingId = Guid.NewGuid();
            IRecorderStore store = DiskStore.New(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            store.OnStoreFailure += exception => Console.Error.WriteLine(exception);

            store.OpenRecording(recordingId);
            store.Add(new StepWrite(0, new List<IAction> {new MouseAction(200, 150, "Left")}, Draw(800, 600, Color.SteelBlue)));
            store.Add(new StepWrite(1, new List<IAction> {new KeyboardAction("H"), new KeyboardAction("I")},
                Draw(800, 600, Color.Orange)));
            // Wider than 3000 pixels: staged at 3000 x 750, with the mouse position scaled to match.
            store.Add(new StepWrite(2, new List<IAction>
            {
                new MouseAction(3600, 500, "Right"),
                new ModifiedAction(KeyboardKeys.ControlLeft, new KeyboardAction("S")),
            }, Draw(4000, 1000, Color.SeaGreen)));
            store.CloseRecording(recordingId);

            Console.WriteLine(recordingId);
        }

        private static Image Draw(int width, int height, Color color)
        {
            var image = new Bitmap(width, height);
            using (var graphics = Graphics.FromImage(image))
            using (var brush = new SolidBrush(color))
            {
                graphics.Clear(Color.White);
                graphics.FillRectangle(brush, width / 4, height / 4, width / 2, height / 2);
            }

            return image;
        }
    }
}
