using System.Windows;
using SoltaRix.ViewModels;
using SoltaRix.Tools;
using MToolKit.MVVM.Framework;
using SoltaRix.ViewModels.MainView;
using SoltaRix.EventHandlers.Push;
using SoltaRix.Views.MainView;
using SoltaRix.ViewModels.Background;
using SoltaRix.Common;
using SoltaRix.Dictionary;
using CmOcrService;
using SoltaRix.Services.USBEvent;
using CmConvertService;
using Ionic.Zip;
using MToolKit.MVVM;
using MToolkit.Controls;
using MToolkit.Log;
using SoltaRix.Enums;
using SoltaRix.Models.Pop;
using SoltaRix.Services.KeyMap;
using SoltaRix.Models.VideoManager;
using SoltaRix.ViewModels.VideoManager;
using SoltaRix.EventHandlers.VideoManager;
using SoltaRix.Models;
using HttpService.DeviceReq;

namespace SoltaRix
{
    public partial class App
    {
 

    }
}
