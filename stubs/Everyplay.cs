// Stand-in for Everyplay's game recorder on this machine: recording is supported; each call
// is printed as "everyplay CALL" and the recording state is kept.
using System;

public static class Everyplay
{
    public static event Action RecordingStarted;
    public static event Action RecordingStopped;
    public static event Action<string> ThumbnailReadyAtFilePath;
    static bool recording, recorded;

    static void Print(string call) => Console.WriteLine("everyplay " + call);

    public static bool IsRecordingSupported() => true;

    public static bool IsRecording() => recording;

    public static void StartRecording()
    {
        Print("StartRecording");
        recording = true;
        RecordingStarted?.Invoke();
    }

    public static void StopRecording()
    {
        Print("StopRecording");
        recording = false;
        recorded = true;
        RecordingStopped?.Invoke();
    }

    public static void PauseRecording() => Print("PauseRecording");

    public static void ResumeRecording() => Print("ResumeRecording");

    public static void PlayLastRecording() => Print(recorded ? "PlayLastRecording" : "PlayLastRecording: nothing recorded");

    public static void SetMetadata(string key, object value) => Print("SetMetadata " + key + " " + value);
}
