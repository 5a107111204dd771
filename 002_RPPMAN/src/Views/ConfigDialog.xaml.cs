/*
 * Hosts a settings dialog whose controls bind to an injected view model and whose UI-only work is
 * driven by messages the view model sends on its own token. Notification strings open folder
 * pickers that write the chosen path back to the view model. Other messages set the dialog result,
 * show a message box, or open a nested 資格確認要求 dialog and pass its edited search info to a
 * callback. Closing is routed through the view model's CloseCommand, and once the window has
 * closed it stops receiving messages and disposes the view model.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.WindowsAPICodePack.Dialogs;
using RPPMAN.ViewModels;
using RPPMAN.ViewModels.Input;
using RPPMAN.Views.Input;
using SimpleInjector;
using SimpleInjector.Lifestyles;

namespace RPPMAN.Views;

/// <summary>
/// ConfigDialog.xaml の相互作用ロジック
/// </summary>
public partial class ConfigDialog
{
  #region 初期化身処理

  /// <summary>
  /// ビューモデル
  /// </summary>
  private readonly IConfigDialogViewModel viewModel;

  /// <summary>
  /// new
  /// </summary>
  /// <param name="viewModel">ビューモデル</param>
  public ConfigDialog( IConfigDialogViewModel viewModel )
  {
    this.InitializeComponent();

    this.viewModel = viewModel;
    // Setting the view model as DataContext lets the XAML bindings read and write the same
    // instance the folder pickers update.
    this.DataContext = viewModel;

    // 各種メッセージを受け取る
    WeakReferenceMessenger.Default.Register<ConfigDialog, NotificationMessage, string>(this, viewModel.Token, this.OnNotificationMessage);
    // Each registration is keyed by viewModel.Token, so this window only gets messages sent with
    // that token, not messages meant for other windows.
    WeakReferenceMessenger.Default.Register<ConfigDialog, DialogResultMessage, string>(this, viewModel.Token, this.OnDialogResultMessage);
    WeakReferenceMessenger.Default.Register<ConfigDialog, MessageBoxMessage, string>(this, viewModel.Token, this.OnMessageBoxMessage);
    WeakReferenceMessenger.Default.Register<ConfigDialog, 資格確認要求Message, string>(this, viewModel.Token, this.On資格確認要求Message);
  }

  #endregion

  #region 各種メッセージを受けて処理する

  /// <summary>
  /// 通知メッセージを処理する
  /// </summary>
  /// <param name="recepient">受信インスタンス</param>
  /// <param name="message">メッセージ</param>
  private void OnNotificationMessage( ConfigDialog recepient, NotificationMessage message )
  {
    // Notification strings not listed below fall through and are ignored.
    switch (message.Notification)
    {
      case "SelectBackupFolder":
        this.SelectBackupFolder();
        break;

      case "Select資格確認_顔認証結果Folder":
        this.Select資格確認_顔認証結果Folder();
        break;

      case "Select資格確認_連携要求Folder":
        this.Select資格確認_連携要求Folder();
        break;

      case "Select資格確認_連携結果Folder":
        this.Select資格確認_連携結果Folder();
        break;

      case "SelectNsipsFolder":
        this.SelectNsipsFolder();
        break;
    }
  }

  /// <summary>
  /// ダイアログ結果メッセージを処理する
  /// </summary>
  /// <param name="recepient">受信インスタンス</param>
  /// <param name="message">メッセージ</param>
  private void OnDialogResultMessage( ConfigDialog recepient, DialogResultMessage message )
  {
    // On a modal WPF window, assigning DialogResult also closes it, and Window_Closing then sees a
    // value and lets the close go ahead.
    this.DialogResult = message.DialogResult;
  }

  /// <summary>
  /// メッセージ表示メッセージを処理する
  /// </summary>
  /// <param name="recepient">受信インスタンス</param>
  /// <param name="message">メッセージ</param>
  private void OnMessageBoxMessage( ConfigDialog recepient, MessageBoxMessage message )
  {
    _ = RPPMessageBox.Show( message.MessageText );
  }

  /// <summary>
  /// 資格確認要求メッセージを処理する
  /// </summary>
  /// <param name="recepient">受信インスタンス</param>
  /// <param name="message">メッセージ</param>
  private void On資格確認要求Message( ConfigDialog recepient, 資格確認要求Message message )
  {
    using Scope scope = ThreadScopedLifestyle.BeginScope( Ioc.Default.GetService<Container>() );

    // 資格確認要求ダイアログを作成する
    I資格確認要求Dialog dialog = Ioc.Default.GetService<Func<I資格確認要求Dialog>>()();
    // SearchInfo goes in before the dialog is shown, and the same property is read back afterwards
    // as the result.
    dialog.SearchInfo = message.SearchInfo;
    if (dialog is Window window)
    {
      // Making this window the owner keeps the nested dialog in front of the settings dialog.
      window.Owner = this;
    }

    // 資格確認要求ダイアログを表示する
    if (dialog.ShowDialog().GetValueOrDefault())
    {
      // ShowDialog returns a nullable bool, and GetValueOrDefault treats null as false, so the
      // callback runs only on an explicit true.
      message.Action( dialog.SearchInfo );
    }
  }

  #endregion

  #region 閉じる操作ハンドラ

  /// <summary>
  /// ウィンドウを閉じるとき
  /// </summary>
  /// <param name="sender">送信者</param>
  /// <param name="e">イベント引数</param>
  [SuppressMessage( "Style", "IDE0060:未使用のパラメーターを削除します", Justification = "<保留中>" )]
  private void Window_Closing( object sender, System.ComponentModel.CancelEventArgs e )
  {
    // すでにダイアログの戻り値が決まっていたら、そのまま閉じる
    if (this.DialogResult.HasValue == true)
    {
      // Without this early return, a close started by setting DialogResult would run CloseCommand
      // a second time.
      return;
    }

    // まず閉じるコマンドを呼ぶ
    this.viewModel.CloseCommand.Execute( false );

    // それでも戻り値が決まっていなければ、閉じない
    if (this.DialogResult.HasValue == false)
    {
      // If CloseCommand leaves DialogResult unset, the close is cancelled and the dialog stays
      // open.
      e.Cancel = true;
    }
  }

  /// <summary>
  /// ウィンドウを閉じた後
  /// </summary>
  /// <param name="sender">送信者</param>
  /// <param name="e">イベント引数</param>
  [SuppressMessage( "Style", "IDE0060:未使用のパラメーターを削除します", Justification = "<保留中>" )]
  private void Window_Closed( object sender, System.EventArgs e )
  {
    // メッセージ送受信を解除する
    WeakReferenceMessenger.Default.UnregisterAll( this );

    // The messenger registrations are removed first, so message handlers no longer run for this
    // window once the view model is disposed.
    this.viewModel.Dispose();
  }

  #endregion

  #region テキストボックスに数字しか入力できなくする

  /// <summary>
  /// テキスト入力 (テキストが入力される前)
  /// </summary>
  /// <param name="sender">送信者</param>
  /// <param name="e">イベント引数</param>
  private void NumberTextBox_PreviewTextInput( object sender, TextCompositionEventArgs e )
  {
    // 数字以外は入力を受け付けない
    e.Handled = !IsNumberOnly( e.Text );
  }

  /// <summary>
  /// テキストを構成する文字がすべて数値かどうか
  /// </summary>
  /// <param name="text">テキスト</param>
  /// <returns>テキストを構成する文字がすべて数値かどうか</returns>
  private static bool IsNumberOnly( string text )
  {
    // The pattern matches any run of non-digit characters. For example, "12" has no match and
    // returns true, while "1a" matches and returns false. An empty string also returns true.
    Regex regex = new("[^0-9]+");
    return !regex.IsMatch( text );
  }

  #endregion

  #region フォルダ選択ダイアログ

  /// <summary>
  /// バックアップフォルダを選択する
  /// </summary>
  private void SelectBackupFolder()
  {
    using FolderBrowserDialog dialog = new();
    // The current value is used as the starting folder, and the view model is updated only when
    // the user confirms with OK.
    dialog.SelectedPath = this.viewModel.BackupFolder;

    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
    {
      this.viewModel.BackupFolder = dialog.SelectedPath;
    }
  }

  /// <summary>
  /// 資格確認_顔認証結果Folderを選択する
  /// </summary>
  private void Select資格確認_顔認証結果Folder()
  {
    // The setter lambda lets SelectFolder work for each 資格確認 folder without knowing which property
    // it updates.
    this.SelectFolder( this.viewModel.資格確認_顔認証結果Folder, ( selected ) => { this.viewModel.資格確認_顔認証結果Folder = selected; } );
  }

  /// <summary>
  /// 資格確認_連携要求Folderを選択する
  /// </summary>
  private void Select資格確認_連携要求Folder()
  {
    this.SelectFolder( this.viewModel.資格確認_連携要求Folder, ( selected ) => { this.viewModel.資格確認_連携要求Folder = selected; } );
  }

  /// <summary>
  /// 資格確認_連携結果Folderを選択する
  /// </summary>
  private void Select資格確認_連携結果Folder()
  {
    this.SelectFolder( this.viewModel.資格確認_連携結果Folder, ( selected ) => { this.viewModel.資格確認_連携結果Folder = selected; } );
  }

  /// <summary>
  /// フォルダを選択する
  /// </summary>
  /// <param name="oldFolder">元のフォルダ</param>
  /// <param name="setFolder">選択後の処理</param>
  private void SelectFolder( string oldFolder, Action<string> setFolder )
  {
    using CommonOpenFileDialog dialog = new();
    // In picker mode, FileName holds the chosen folder path rather than a file.
    dialog.IsFolderPicker = true;
    dialog.InitialDirectory = oldFolder;

    // Passing this window as owner makes the picker modal to the settings dialog, and cancelling
    // leaves the old value unchanged.
    if (dialog.ShowDialog( this ) == CommonFileDialogResult.Ok)
    {
      setFolder( dialog.FileName );
    }
  }

  /// <summary>
  /// NSIPSFolderを選択する
  /// </summary>
  private void SelectNsipsFolder()
  {
    using FolderBrowserDialog dialog = new();
    dialog.SelectedPath = this.viewModel.NsipsFolder;

    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
    {
      this.viewModel.NsipsFolder = dialog.SelectedPath;
    }
  }


  #endregion
}
