using System.Collections.ObjectModel;
using System.Linq;
using PtzJoystickControl.Gui.Core;

namespace PtzJoystickControl.Gui.ViewModels;

public class CamerasViewModel : ViewModelBase
{
    private CameraViewModel? selectedCamera;

    public ObservableCollection<CameraViewModel> Cameras { get; } = new();

    public CameraViewModel? SelectedCamera { get => selectedCamera; set => Set(ref selectedCamera, value); }

    public void AddCamera() => Cameras.Add(new CameraViewModel(new Camera { Name = $"Camera {Cameras.Count + 1}" }));

    public void RemoveCamera(object camera) => Cameras.Remove(Cameras.First(c => c.Camera == camera));
}
