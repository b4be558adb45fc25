/*
 * Part of the main window's controller: it stores the model, the SignalR client and the shared
 * CommandManager instance, puts the model into its start state on Open, and runs the named
 * initialize and deinitialize commands, returning their integer result. OnUpdateDisplay starts the
 * view's refresh loop on a new thread, so SetView must be called first; if no view is set when
 * that thread runs, the thread ends without refreshing anything.
 */
using DS5000Main;

using System;
using System.Threading;
using System.Windows;

using static DS5000Main.CommonDefine;

namespace DS5000Main
{
    public partial class DS5000MainController
    {
        private readonly CommandManager _commandManager;
        private MainView? _view;


        public DS5000MainController(MainModel model, SignalRClient remoteAppClient)
        {
            _commandManager = CommandManager.GetInstance();

            _mainModel = model;
            _remoteAppClient = remoteAppClient;

        }


        public void SetView(MainView? mainView)
        {
            _view = mainView;
        }

        public void Open()
        {
            SetModel();
        }

        public int InitializeDS50()
        {
            return _commandManager.ExecuteCommand("SoltaToOpenExtFunc000", Array.Empty<string>());
        }

        public int DeinitializeDS50()
        {
            return _commandManager.ExecuteCommand("SoltaToCloseExtFunc", Array.Empty<string>());
        }

        private void SetModel()
        {
            // Open puts the connect status in None (no client) and the operation status in Boot;
            // MainView enables its grid only while the operation status is Boot.
            _mainModel.ConnectStatusValue = CommonDefine.ConnectStatus.None;
            _mainModel.OperationStatusValue = OperationStatus.Boot;
        }


        public void OnUpdateDisplay(CancellationToken token)
        {
            // A new Thread is a foreground thread by default, so this loop keeps the process alive
            // until the token is cancelled.
            new Thread(() => {
                if (_view != null)
                {
                    _view.UpdateDisplayProcess(_mainModel, token);
                }
            }).Start();
        }

    }
}
