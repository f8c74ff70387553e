// Does the Unity player's part for the server: runs its [RuntimeInitializeOnLoadMethod] methods,
// then Start and a frame loop of Update on QuitInterfacer, and on quitting OnDestroy before the
// process ends. Ending the process stops the server's threads at once, without waiting the second
// that its listeners take to see the stop flag.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using UnityEngine;

const BindingFlags AnyMember = BindingFlags.Public | BindingFlags.NonPublic;

// As in the Unity player, an exception that leaves a script's thread is logged and ends only that
// thread, such as a send loop writing to a client that has gone.
ExceptionHandling.SetUnhandledExceptionHandler(exception =>
{
    Debug.Log(exception);
    return true;
});

foreach (MethodInfo method in typeof(QuitInterfacer).Assembly.GetTypes()
    .SelectMany(type => type.GetMethods(AnyMember | BindingFlags.Static))
    .Where(method => method.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))))
{
    method.Invoke(null, null);
}

// Ctrl+C and SIGTERM quit the way Application.Quit does.
using PosixSignalRegistration interrupt = PosixSignalRegistration.Create(PosixSignal.SIGINT, Quit);
using PosixSignalRegistration terminate = PosixSignalRegistration.Create(PosixSignal.SIGTERM, Quit);

QuitInterfacer behaviour = new QuitInterfacer();
Call("Start");
while (!Application.isQuitting)
{
    Call("Update");
    Thread.Sleep(1000 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60));
}
Call("OnDestroy");
Environment.Exit(0);

void Call(string name)
{
    typeof(QuitInterfacer).GetMethod(name, AnyMember | BindingFlags.Instance).Invoke(behaviour, null);
}

static void Quit(PosixSignalContext context)
{
    context.Cancel = true;
    Application.Quit();
}
