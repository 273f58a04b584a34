// Stand-in for a gamepad (none here): a startup hook (DOTNET_STARTUP_HOOKS) that attaches an SDL3 virtual
// joystick, 4 axes and 8 buttons, to the program's own SDL and sets it from the program's standard input:
// "axis N value" (-1..1) and "button N 0|1".
using System;
using System.Threading;
using SDL;
using static SDL.SDL3;

internal class StartupHook
{
    public static void Initialize()
    {
        if (AppDomain.CurrentDomain.FriendlyName == "Gui") Attach();
    }

    private static unsafe void Attach()
    {
        SDL_Init(SDL_InitFlags.SDL_INIT_JOYSTICK);
        SDL_INIT_INTERFACE(out SDL_VirtualJoystickDesc desc);
        (desc.naxes, desc.nbuttons) = (4, 8);
        fixed (byte* name = "Virtual Gamepad"u8) desc.name = name;
        var joystick = (nint)SDL_OpenJoystick(SDL_AttachVirtualJoystick(&desc));
        new Thread(() =>
        {
            while (Console.ReadLine() is { } line)
                if (line.Split(' ') is ["axis", var axis, var value])
                    SDL_SetJoystickVirtualAxis((SDL_Joystick*)joystick, int.Parse(axis), (short)(double.Parse(value) * 32767));
                else if (line.Split(' ') is ["button", var button, var down])
                    SDL_SetJoystickVirtualButton((SDL_Joystick*)joystick, int.Parse(button), down == "1");
        }) { IsBackground = true }.Start();
    }
}
