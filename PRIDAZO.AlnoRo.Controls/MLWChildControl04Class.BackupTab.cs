/*
 * Handles the backup tab's folder tree, its file list, and the option boxes that feed CldObject04.
 * Tree nodes are loaded lazily, and a check goes through BeforeCheck, which may cancel it under
 * the filter rules, and then AfterCheck, which edits directoryList and the filters and saves them.
 * The handlers share treeViewUpdate as a re-entry guard and backupDirectories as a cache that is
 * cleared after each directory save. They also share multiSelectList, bFirstFlg and
 * sErrorMsgCache. The option boxes copy values into CldObject04 on TextChanged or CheckedChanged,
 * and UpdateEnvSetting saves them on Leave.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using PRIDAZO.AlnoRo.Library;

namespace PRIDAZO.AlnoRo.Controls
{
	/// <summary>
	/// MLWChildForm04 の概要の説明です。
	/// </summary>
	public partial class MLWChildControl04Class : System.Windows.Forms.UserControl
	{
		#region コントロールのクリック・イベント

		/// <summary>
		/// [ツリー][項目指定]フォルダーツリー展開前
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tvBackupSetting1_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			try
			{
				// 子ノードをクリア
				TreeNode childNode = e.Node;
				// This also removes the "dummy" placeholder, so each expansion rebuilds the
				// children from the disk.
				childNode.Nodes.Clear();

				// フォルダー以下の子フォルダー提示
				DirectoryInfo dir = new DirectoryInfo( childNode.FullPath.Replace("\\\\", "\\") );
				if(dir.Exists)
				{
					foreach(DirectoryInfo d in dir.GetDirectories())
					{
						// If a step throws after Nodes.Add, the node stays with whatever was set
						// so far, and the loop moves on to the next folder.
						try
						{
							// The key is the full path and the text is only the folder name.
							TreeNode newNode = childNode.Nodes.Add( d.FullName, d.Name );
							newNode.NodeFont = new Font( tvBackupSetting1.Font.Name, tvBackupSetting1.Font.Size, FontStyle.Regular );

							//表示色変更
							LVItemBackupFilterInfo filterInfo = CheckFilterItem( CldObject04.FilterArray, d.FullName );
							newNode.ForeColor = filterInfo.clDispColor;

							//ツリーのチェック可否
							if( !filterInfo.bTarget )
							{
								newNode.Checked = false;
							}
							else
							{
								newNode.Checked = true;
							}

							// 孫をセット
							if( d.GetDirectories().Length > 0 )
							{
								// The placeholder only makes the expand sign appear. The real
								// grandchildren are read when this node is expanded.
								newNode.Nodes.Add("dummy");
							}
						}
						catch
						{
						}
					}
				}
				return;
			}
			catch
			{
				// Either return still runs the finally block, so RecursiveExpand runs even after
				// an error.
				return;
			}
			finally
			{
				// チェック状況に合わせてノードを展開する
				RecursiveExpand(e.Node);
			}
		}

		/// <summary>
		/// [ツリー][項目指定]フォルダーツリー［イベント］
		/// 展開後、バックアップ対象に合わせてチェック・展開を行う
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tvBackupSetting1_AfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Any exception here is swallowed.
			try
			{
					// For example, if directoryList holds "C:\Data\Work" and "C:\Data" is
					// expanded, there is no exact match, but the prefix matches. The child
					// "C:\Data\Work" is expanded while bFirstFlg is set, and its own AfterExpand
					// then finds the exact match, checks it and expands it.
					for( int i = 0; i < directoryList.Count; i++ )
					{
						string fullPath = e.Node.FullPath.Replace("\\\\", "\\");
						// The comparison ignores case. An exact match checks the node and expands
						// it, which raises the expand events again for that node.
						if( String.Compare( fullPath, directoryList[i].ToString(), true ) == 0 )
						{
							e.Node.Checked = true;
							e.Node.Expand();
						}
						else if( String.Compare( fullPath, 0, directoryList[i].ToString(), 0, fullPath.Length, true ) == 0 )
						{
							for( int j=0; j<e.Node.Nodes.Count; j++ )
							{
								string childPath = e.Node.Nodes[j].FullPath.Replace("\\\\", "\\");
								if( String.Compare( childPath, 0, directoryList[i].ToString(), 0, childPath.Length, true ) == 0 && bFirstFlg )
								{
									e.Node.Nodes[j].Expand();
								}
							}
						}
					}

				//バックアップ対象に子フォルダーが追加された場合、子フォルダーもチェックする
				if(e.Node.Checked)
				{
					// Children loaded by BeforeExpand start from the filter rules, so a checked
					// node pushes its state down onto them.
					ChildCheck( e.Node, e.Node.Checked );
				}

				//チェック状況に合わせてノードを展開する
				RecursiveExpand(e.Node);
			}
			catch
			{
			}
		}

		/// <summary>
		/// [ツリー][項目指定]フォルダー一覧のフォルダーをクリック時
		/// バックアップ対象のチェック操作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tvBackupSetting1_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			//無限ループ防止
			if( treeViewUpdate )
			{
				// ChildCheck, TreeViewCheckUpdate and Expand below change other nodes' checks and
				// raise AfterCheck again. Those nested calls return here, and the flag is cleared
				// in the finally block.
				return;
			}
			treeViewUpdate = true;

			try
			{
				TreeNode selecteNode = e.Node;
				string selectedNodePath = e.Node.FullPath.Replace("\\\\", "\\");

				if( backupDirectories == null && !CldObject04.GetBackupDirectories( out backupDirectories ) )
				{
					ShowException(CldObject04.LastErrorMessage);
					return;
				}

				//バックアップ対象の検索
				bool bMatchInBackupTarget = false;
				bool bRootInBackupTarget = false;

				//バックアップ対象のパス確認
				if( CldObject04.IsBackupTaregetPath( backupDirectories, selectedNodePath ) )
				{
					// bRootInBackupTarget is asked only for paths that already passed
					// IsBackupTaregetPath, so it is false otherwise.
					bMatchInBackupTarget = true;
					//バックアップ対象のルートパス取得
					bRootInBackupTarget = CldObject04.IsBackupTaregetRootPath( backupDirectories, selectedNodePath );
				}

				//チェック状態を取っておく
				bool bState = selecteNode.Checked;		

				//ディレクトリリストからの削除、追加はチェック操作時のみとする
				bool bAdd = true;

				//除外設定確認
				System.Windows.Forms.CheckState checkState = System.Windows.Forms.CheckState.Checked;

				//除外設定の最新化
				CldObject04.LoadFilterSetting();

				// checkState stays Checked unless this branch runs. The colour code below reads it
				// as the node's final state.
				if (!selecteNode.Checked)
				{
					//オン→オフ
					checkState = System.Windows.Forms.CheckState.Unchecked;
					// When a single node inside a target is unchecked, every NoFilterPath filter
					// lying in its path is dropped, together with its FilterNoFilePathList entries
					// that share the same nID. Both loops run backwards so RemoveAt does not skip
					// items, and the result is saved.
					if (bMatchInBackupTarget && multiSelectList.Count == 0)
					{
						for (int i = CldObject04.FilterArray.Count - 1; i >= 0 ; i--)
						{
							//特殊フォルダー設定
							MLWFundamentalFSClass.FilterSetting fsInfo = (MLWFundamentalFSClass.FilterSetting)(CldObject04.FilterArray[i]);
							if ((fsInfo.nMode == MLWFundamentalFSClass.FilterMode.NoFilterPath) && CldObject04.IsFilterInPath(selectedNodePath, fsInfo.sFilter))
							{
								for (int j = CldObject04.FilterNoFilePathList.Count - 1; j >= 0; j--)
								{
									if (((MLWFundamentalFSClass.FilterSetting)CldObject04.FilterNoFilePathList[j]).nID == fsInfo.nID)
									{
										CldObject04.FilterNoFilePathList.RemoveAt(j);
									}
								}
								CldObject04.FilterArray.RemoveAt(i);
							}
						}
						CldObject04.SaveFilterSetting(ref CldObject04.FilterArray);
					}

				}

				//マウスで操作した場合のみディレクトリ設定を変更する
				if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
				{
					//バックアップ対象ファイル設定の更新
					do
					{
						bAdd = false;

						for (int i = 0; i < directoryList.Count ; i++)
						{
							// 除外対象パス（前方一致）
							if( String.Compare( selectedNodePath, 0, directoryList[i].ToString(), 0, selectedNodePath.Length, true ) == 0 )
							{
								// 上位階層から判定
								if( directoryList[i].ToString().Length > selectedNodePath.Length )
								{
									if( !(directoryList[i].ToString().Remove(0,selectedNodePath.Length)[0].Equals('\\')) )
									{
										continue;
									}
								}
								directoryList.RemoveAt(i);
								bAdd = true;
								break;
							}
						}
					}while( bAdd );


					//再追加処理
					if( bState && !directoryList.Contains(selectedNodePath) )
					{
						bool bFlag;

						//ドライブ確認フラグ
						if( !bDriveCheckConfirmFlg && !CldObject04.DriveCheckFlg )
						{
							DriveInfo[] driveInfo = DriveInfo.GetDrives();
							string strTemp = selectedNodePath;
							strTemp = Path.GetPathRoot(strTemp);
							foreach( DriveInfo d in driveInfo )
							{
								if( d.Name.ToUpper().CompareTo( strTemp.ToUpper() ) == 0 )
								{
									if( d.DriveType == DriveType.Network )
									{
										bDriveCheckConfirmFlg = true;
										if(System.Windows.Forms.MessageBox.Show("ネットワークドライブをバックアップ対象とした場合は、" + 
																						Environment.NewLine + 
																						"「バックアップ開始時にドライブの確認を行う」を有効に" + 
																						Environment.NewLine + 
																						"することをお奨めします。" + 
																						Environment.NewLine + 
																						Environment.NewLine + 
																						"今すぐ有効にしますか？", 
																						"確認", 
																						System.Windows.Forms.MessageBoxButtons.YesNo,
																						System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
										{
											// Answering Yes only ticks chkDriveCheck. Saving that
											// choice is left to that box's own handlers.
											chkDriveCheck.Checked = true;
										}
										break;
									}
								}
							}
						}


						//親フォルダーが既に登録済みの場合はディレクトリリストに追加しない
						bFlag = false;
						// If an ancestor is already listed, the path is not added. The '\' test
						// stops "C:\Data" from counting as the parent of "C:\Database". This check
						// is skipped while bFirstFlg is set.
						if( !bFirstFlg )
						{
							for( int i = 0; i < directoryList.Count ; i++ )
							{
								if( String.Compare( directoryList[i].ToString(), 0, selectedNodePath, 0, directoryList[i].ToString().Length, true ) == 0 )
								{
									if( selectedNodePath.Length > directoryList[i].ToString().Length )
									{
										if( selectedNodePath.Remove(0,directoryList[i].ToString().Length)[0].Equals('\\') )
										{
											bFlag = true;
											break;
										}
									}
								}
							}
						}

						if( !bFlag )
						{
							directoryList.Add( selectedNodePath );
						}
					}

					//バックアップフォルダーの更新
					if( !bMatchInBackupTarget || bRootInBackupTarget ) 
					{
						if( !CldObject04.UpdateDirectorySetting( directoryList ) )
						{
							ShowException(CldObject04.LastErrorMessage);
						}
					
						//バックアップ対象情報の最新化
						backupDirectories = null;
					}
				}

				// With a multi-selection in progress, refreshing the colours and the file list is
				// left out for each node.
				if( multiSelectList.Count == 0 )
				{
					//バックアップ対象情報の抽出待避
					bFilterExtFlag = CldObject04.FilterExt;
					bFilterRegExpFlag = CldObject04.FilterRegExp;

					//背景色
					if( bMatchInBackupTarget && !bRootInBackupTarget )
					{
						//除外ファイル設定の非表示状況確認
						LVItemBackupFilterInfo filterInfo = CheckFilterItem( CldObject04.FilterArray, selectedNodePath );
						BackupTargetChange( filterInfo, checkState, null );
					}

					// フォルダー選択(項目が自動展開される)
					if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
					{
						//クリックしたノードの取得
						TreeNode Node = tvBackupSetting1.SelectedNode;

						if (bFolderItemCheckChange)
						{
							// The list is refreshed for the tree's SelectedNode, which need not be
							// the node whose check changed.
							BackupSettingFileViewItemUpdate(Node);
						}
						else
						{
							BackupSettingFileViewUpdate(Node);
						}
					}
				}

				//標準表示色調整
				if( checkState == CheckState.Checked )
				{
					//親ノードの表示色調査と変更
					//文字色を調整する対象ノードを設定する
					TreeNode colorNode = selecteNode.Parent;
					if( !bMatchInBackupTarget || bRootInBackupTarget ) 
					{
						// A node whose state was saved to the directory list is shown in bold, and
						// its own colour is then adjusted.
						selecteNode.NodeFont = new Font( tvBackupSetting1.Font.Name, tvBackupSetting1.Font.Size, FontStyle.Bold );
						selecteNode.Text = selecteNode.Text;

						// 選択ノード自身の文字色を調整する
						colorNode = selecteNode;
					}
					else
					{
						colorNode = selecteNode.Parent;
					}

					//親の文字色調整
					if (colorNode != null)
					{
						// The node is reset to black, and turns gray again if it is checked and
						// CheckFilterInFolder finds filters under it.
						colorNode.ForeColor = Color.Black;
						if( colorNode.Checked )
						{
							//フォルダー内に除外設定がある場合はグレー表示
							if( CheckFilterInFolder( colorNode.FullPath ) )
							{
								colorNode.ForeColor = Color.Gray;
							}
						}
					}
				}
				else
				{
					selecteNode.NodeFont = new Font( tvBackupSetting1.Font.Name, tvBackupSetting1.Font.Size, FontStyle.Regular );
					if( bMatchInBackupTarget )
					{
						//親ノードの表示色調査と変更
						TreeNode colorNode = selecteNode.Parent;
						if (colorNode != null)
						{
							colorNode.ForeColor = Color.Black;
							if( colorNode.Checked )
							{
								//フォルダー内に除外設定がある場合はグレー表示
								if( CheckFilterInFolder( colorNode.FullPath ) )
								{
									colorNode.ForeColor = Color.Gray;
								}
							}
						}
					}

					//バックアップ対象のルートフォルダーの場合
					if( bRootInBackupTarget )
					{
						// Unchecking a target root hands the tree update to TreeViewCheckUpdate.
						TreeViewCheckUpdate( selecteNode, false );
					}
				}

				//子ノードのすべてのチェック状態も一緒にする
					ChildCheck( selecteNode, false );
					// Clearing every descendant first and then applying the saved state makes the
					// whole subtree match the node.
					ChildCheck( selecteNode, bState );
				return;
			}
			catch(Exception exp)
			{
				ShowException(exp.Message);
				// The finally block also runs on every return, including the early one after a
				// load failure, so IsDirectorySettingUpdate is set in each case.
				treeViewUpdate = false;
				return;
			}
			finally
			{
				IsDirectorySettingUpdate = true;
				treeViewUpdate = false;
			}
		}

		private void tvBackupSetting1_BeforeCheck(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			try
			{
				// Rootの場合、チェックを入れられないようにする
				if( e.Node.Parent == null )
				{
					// Top-level nodes can never change their check state, in either direction.
					e.Cancel = true;
					return;
				}

				//対象パス判定
				string selectedNodePath = e.Node.FullPath.Replace("\\\\", "\\");

				// This uses the same cache as AfterCheck. On a load failure the change is not
				// cancelled.
				if( backupDirectories == null && !CldObject04.GetBackupDirectories( out backupDirectories ) )
				{
					ShowException(CldObject04.LastErrorMessage);
					return;
				}

				// Paths outside every backup target pass through with no filter rules applied.
				if( CldObject04.IsBackupTaregetPath( backupDirectories, selectedNodePath ) )
				{
					//除外設定の最新化
					CldObject04.LoadFilterSetting();
					
					//バックアップ対象情報の抽出待避
					bFilterExtFlag = CldObject04.FilterExt;
					bFilterRegExpFlag = CldObject04.FilterRegExp;

					//除外設定確認
					LVItemBackupFilterInfo filterInfo = CheckFilterItem( CldObject04.FilterArray, selectedNodePath );
					// 非対象
					if( !filterInfo.bTarget )
					{
						// 表示色変更
						e.Node.ForeColor = filterInfo.clDispColor;
						// Here e.Node.Checked is the state before the change, so !Checked means
						// the change would check the node.
						if( filterInfo.filterInfo.nMode == MLWFundamentalFSClass.FilterMode.NoFilterPath )
						{
							//フォルダーの固定フィルターはオフにできない
							if( e.Action != TreeViewAction.ByMouse && e.Action != TreeViewAction.ByKeyboard )
							{
								if( !(e.Node.Checked) )
								{
									e.Cancel = true;
								}
							}
							// ユーザー操作の場合
							else
							{
								//追加した設定の場合
								if( String.Compare( selectedNodePath, filterInfo.filterInfo.sFilter, true ) != 0 )
								{
									//オフにできない
									if( !(e.Node.Checked) )
									{
										e.Cancel = true;
										if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
										{
											string sMsg = "この項目はバックアップ対象とすることはできません。" + Environment.NewLine + 
																Environment.NewLine + 
																"この項目をバックアップ対象とする場合は、親フォルダーの除外設定を解除する必要があります。" + Environment.NewLine + 
																Environment.NewLine + 
																"除外フォルダー：" + Environment.NewLine + 
																filterInfo.filterInfo.sFilter;
											// During a multi-selection the same message is shown
											// only once in a row. sErrorMsgCache keeps the last
											// text shown, compared without regard to case.
											if( multiSelectList.Count == 0 || String.Compare( sErrorMsgCache, sMsg, true ) != 0 )
											{
												sErrorMsgCache = sMsg;
												System.Windows.Forms.MessageBox.Show(sErrorMsgCache, System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
											}
										}
									}
								}
							}
						}
						else
						{
							// オフにできない
							if( !(e.Node.Checked) )
							{
								if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
								{
									string sMode = "";
									if( filterInfo.filterInfo.nMode == MLWFundamentalFSClass.FilterMode.NoFilterExt )
									{
										sMode = "拡張子";
									}
									if( filterInfo.filterInfo.nMode == MLWFundamentalFSClass.FilterMode.NoFilterRegexp )
									{
										sMode = "正規表現";
									}

									string sMsg = "この項目は複数項目が対象となる例外設定となっています。" + Environment.NewLine + 
														Environment.NewLine + 
														"この項目をバックアップ対象とする場合は、下記の例外設定を確認してください。" + Environment.NewLine + 
														Environment.NewLine + 
														"例外設定：　" + sMode + Environment.NewLine + 
														"設定内容：　" + filterInfo.filterInfo.sFilter;
									if( multiSelectList.Count == 0 || String.Compare( sErrorMsgCache, sMsg, true ) != 0 )
									{
										sErrorMsgCache = sMsg;
										System.Windows.Forms.MessageBox.Show(sErrorMsgCache, System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
									}
								}
								e.Cancel = true;
							}
						}
					}
					else
					{
						//フォルダー内に除外設定がある場合は文字色を調整する
						if( CheckFilterInFolder( e.Node.FullPath ) )
						{
							e.Node.ForeColor = Color.Gray;
						}
					}
				}
			}
			catch( Exception exp )
			{
				// e.Cancel keeps whatever value was set before the exception.
				ShowException(exp.Message);
			}
		}


		/// <summary>
		/// [ｺﾝﾄﾛｰﾙ][指定フォルダーの項目]ダブルクリック時（処理なし）
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lvBackupSetting1_DoubleClick(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// [ｺﾝﾄﾛｰﾙ][指定フォルダーの項目]キー押下時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lvBackupSetting1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyData includes the modifier keys, so Shift+Enter does not match any case.
			System.Windows.Forms.Keys key = e.KeyData;
			switch( key )
			{
					//Enter押下時
				case System.Windows.Forms.Keys.Back:
				case System.Windows.Forms.Keys.Return:

					//クリックしたノードの取得
					TreeNode Node = tvBackupSetting1.SelectedNode;
					BackupSettingFileViewUpdate( Node );
					break;

				case System.Windows.Forms.Keys.Space:
					// The flag is true when Space is pressed while the focused item lies outside
					// the current selection.
					if( !lvBackupSetting1.SelectedItems.Contains( lvBackupSetting1.FocusedItem ) )
					{
						bFocusItemNotSelRangeFlag = true;
					}
					else
					{
						bFocusItemNotSelRangeFlag = false;
					}
					break;
			}
		}
		#endregion

		#region イベント


		private void checkBoxMirrorDelete_Leave(object sender, System.EventArgs e)
		{
			try
			{
				// Saves the environment settings when focus leaves the box.
				if( !CldObject04.UpdateEnvSetting() )
				{
					ShowException(CldObject04.LastErrorMessage);
				}
			}
			catch( Exception exp )
			{
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// バックアップ前オプションパス参照イベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnRefBeforeExecPath_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog1 = null;
			try
			{
				// Focusing the box first raises its Enter handler, which changes the background
				// colour before the dialog opens.
				this.txtBeforeExecPath.Focus();
				openFileDialog1 = new OpenFileDialog();
				openFileDialog1.AddExtension = true;
				openFileDialog1.AutoUpgradeEnabled = true;
				openFileDialog1.CheckFileExists = true;
				openFileDialog1.CheckPathExists = true;
				openFileDialog1.Multiselect = false;
				openFileDialog1.RestoreDirectory = true;
				openFileDialog1.ShowHelp = false;
				openFileDialog1.ShowReadOnly = false;
				openFileDialog1.Title="バックアップ前に実行するファイルを開く";
				// An existing file opens the dialog in that file's folder. Otherwise the dialog
				// starts in the install folder with no file name.
				if (File.Exists(this.txtBeforeExecPath.Text))
				{
					openFileDialog1.FileName = Path.GetFileName(this.txtBeforeExecPath.Text);
					openFileDialog1.InitialDirectory = Path.GetDirectoryName(this.txtBeforeExecPath.Text);
				}
				else
				{
					openFileDialog1.FileName = "";
					openFileDialog1.InitialDirectory = CldObject04.InstallPath;
				}

				if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
				{
					// Setting Text raises TextChanged, which stores the path. It is saved only
					// when the box's Leave handler calls UpdateEnvSetting.
					this.txtBeforeExecPath.Text = openFileDialog1.FileName;
				}
			}
			catch(Exception exp)
			{
				MessageBox.Show(exp.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// The dialog is disposed on every path, including after an error.
				if (openFileDialog1 != null)
				{
					openFileDialog1.Dispose();
					openFileDialog1 = null;
				}
			}
		}

		/// <summary>
		/// バックアップ後オプションパス参照イベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnRefAfterExecPath_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog1 = null;
			try
			{
				this.txtAfterExecPath.Focus();
				openFileDialog1 = new OpenFileDialog();
				openFileDialog1.AddExtension = true;
				openFileDialog1.AutoUpgradeEnabled = true;
				openFileDialog1.CheckFileExists = true;
				openFileDialog1.CheckPathExists = true;
				openFileDialog1.Multiselect = false;
				openFileDialog1.RestoreDirectory = true;
				openFileDialog1.ShowHelp = false;
				openFileDialog1.ShowReadOnly = false;
				openFileDialog1.Title="バックアップ終了後に実行するファイルを開く";
				// This works the same way as the before-backup picker, but fills txtAfterExecPath.
				if (File.Exists(this.txtAfterExecPath.Text))
				{
					openFileDialog1.FileName = Path.GetFileName(this.txtAfterExecPath.Text);
					openFileDialog1.InitialDirectory = Path.GetDirectoryName(this.txtAfterExecPath.Text);
				}
				else
				{
					openFileDialog1.FileName = "";
					openFileDialog1.InitialDirectory = CldObject04.InstallPath;
				}

				if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
				{
					this.txtAfterExecPath.Text = openFileDialog1.FileName;
				}
			}
			catch(Exception exp)
			{
				MessageBox.Show(exp.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				if (openFileDialog1 != null)
				{
					openFileDialog1.Dispose();
					openFileDialog1 = null;
				}
			}
		}

		/// <summary>
		/// 作業フォルダーパス参照イベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnRefTempDir_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog dialog = null;
			try
			{
				this.txtTempDir.Focus();				//背景黄色対応
				dialog = new FolderBrowserDialog();
				dialog.Description="作業フォルダーの参照";
				dialog.RootFolder=Environment.SpecialFolder.MyComputer;
				dialog.ShowNewFolderButton=true;
				if (Directory.Exists(this.txtTempDir.Text))
				{
					dialog.SelectedPath = this.txtTempDir.Text;
				}
				else
				{
					// If the box does not hold an existing folder, the dialog starts in the Temp
					// folder under the install path.
					dialog.SelectedPath = System.IO.Path.Combine(CldObject04.InstallPath, "Temp");
				}
				if(dialog.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				this.txtTempDir.Text = dialog.SelectedPath;
				// TempDir is assigned here directly. Saving happens in txtTempDir_Leave.
				CldObject04.TempDir = this.txtTempDir.Text;
			}
			catch(Exception exp)
			{
				MessageBox.Show(exp.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				if (dialog != null)
				{
					dialog.Dispose();
					dialog = null;
				}
			}
		}

		#endregion

		#region ドキュメントの出力・コントロールのデータ変動時

		/// <summary>
		/// バージョンチェック変更時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chkVersionCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				CldObject04.VersionCheck = this.chkVersionCheck.Checked;
			}
			catch(Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// WebDAV自動再起動イベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chkRestartWebDAV_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				CldObject04.RestartWebDAV = this.chkRestartWebDAV.Checked;
				// The delay box can only be edited while automatic restart is on.
				this.txtRestartDelayTime.Enabled = this.chkRestartWebDAV.Checked;
			}
			catch(Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// 最低保持世代数 変動時イベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtKeepGenerations_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// An empty box stores the default. Pasted non-digits make Convert throw
				// FormatException, and "99999999999" throws OverflowException. Both end in the
				// error box, and the previous value is kept.
				CldObject04.KeepGenerations = this.txtKeepGenerations.Text != string.Empty ? Convert.ToInt32(this.txtKeepGenerations.Text) : CldObject04.DefaultKeepGenerations;
			}
			catch(Exception exp)
			{
				ShowException(exp.Message);
			}
		}
		/// <summary>
		/// ログ表示保持世代数 変動時イベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtReportLineMax_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Unlike the two whole-number boxes, this value is parsed as a decimal.
				CldObject04.ReportLineMax = this.txtReportLineMax.Text != string.Empty ? Convert.ToDecimal(this.txtReportLineMax.Text) : CldObject04.DefaultReportLineMax;
			}
			catch(Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// ログ保存日数 変動時イベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtReportSaveDateMax_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				CldObject04.ReportSaveDateMax = this.txtReportSaveDateMax.Text != string.Empty ? Convert.ToInt32(this.txtReportSaveDateMax.Text) : CldObject04.DefaultReportSaveDateMax;
			}
			catch(Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// 最低保持世代数入力フォーカス離脱イベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtKeepGenerations_Leave(object sender, System.EventArgs e)
		{
			try
			{
				// Leading zeros are stripped: "007" becomes "7". If only zeros were typed, for
				// example "000", the box becomes empty and the default is restored.
				this.txtKeepGenerations.Text = this.txtKeepGenerations.Text == string.Empty ? Convert.ToString(CldObject04.DefaultKeepGenerations) : this.txtKeepGenerations.Text;
				if(this.txtKeepGenerations.Text.Length != 1)
				{
					while(this.txtKeepGenerations.Text.StartsWith("0"))
					{
						this.txtKeepGenerations.Text = this.txtKeepGenerations.Text.Remove(0, 1);
					}
					//桁数が1桁以上で0が消え、空になった場合
					if( this.txtKeepGenerations.Text.Equals(string.Empty) )
					{
						this.txtKeepGenerations.Text = CldObject04.KeepGenerations.ToString();
					}
				}
				else 	//最低保持世代数の値が1桁
				{
					string	sMsg = "確認";
					//1桁で0で入った場合の警告。
					if(String.Compare(this.txtKeepGenerations.Text, "0", true)==0)
					{
						MessageBox.Show("最低保持世代数は1世代以上を設定して下さい。", sMsg, MessageBoxButtons.OK, MessageBoxIcon.Information);
						this.txtKeepGenerations.Text = Convert.ToString(CldObject04.DefaultKeepGenerations);
					}
				}

				//価チェンジ
				BackColorChangeEvent((Control)sender, false);

				// This saves every environment setting, not only this box.
				if(!CldObject04.UpdateEnvSetting())
				{
					MessageBox.Show(CldObject04.LastErrorMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch(Exception exp)
			{
				ShowException(exp.Message);
			}
		}


		/// <summary>
		/// アーカイブ方法コンボボックス選択変更時イベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmbArchiveMode_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			// Items have the form "n:label", and the number before the first colon is stored and
			// saved at once. For example, "2:label" gives ArchiveMode 2.
			CldObject04.ArchiveMode=Convert.ToInt32(cmbArchiveMode.SelectedItem.ToString().Split(':')[0]);
			if (!CldObject04.UpdateEnvSetting())
			{
				MessageBox.Show(CldObject04.LastErrorMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
		}

		/// <summary>
		/// ログ表示最大保持数入力フォーカス離脱イベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtReportLineMax_Leave(object sender, System.EventArgs e)
		{
			try
			{
				this.txtReportLineMax.Text = this.txtReportLineMax.Text == string.Empty ? Convert.ToString(CldObject04.DefaultReportLineMax) : this.txtReportLineMax.Text;
				// A single character is left as it is, so "0" reaches the bounds check below.
				if(this.txtReportLineMax.Text.Length != 1)
				{
					while(this.txtReportLineMax.Text.StartsWith("0"))
					{
						this.txtReportLineMax.Text = this.txtReportLineMax.Text.Remove(0, 1);
					}
					//0が消え、空になった場合
					if( this.txtReportLineMax.Text.Equals(string.Empty) )
					{
						this.txtReportLineMax.Text = Convert.ToString(CldObject04.DefaultReportLineMax);
					}
				}
				// The value is clamped to the lower bound first and then to the upper bound. For
				// example, with a lower bound of 10, "5" becomes "10". Each Text assignment raises
				// TextChanged, which updates ReportLineMax.
				this.txtReportLineMax.Text = Convert.ToDecimal(this.txtReportLineMax.Text) < CldObject04.ReportLineMax_Lower ? Convert.ToString(CldObject04.ReportLineMax_Lower) : this.txtReportLineMax.Text;		// 自動で適切な最低値にする
				this.txtReportLineMax.Text = Convert.ToDecimal(this.txtReportLineMax.Text) > CldObject04.ReportLineMax_Upper ? Convert.ToString(CldObject04.ReportLineMax_Upper) : this.txtReportLineMax.Text;		// 自動で適切な最高値にする

				//価チェンジ
				BackColorChangeEvent((Control)sender, false);

				if(!CldObject04.UpdateEnvSetting())
				{
					MessageBox.Show(CldObject04.LastErrorMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch(Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// ログ保存日数入力フォーカス離脱イベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtReportSaveDateMax_Leave(object sender, System.EventArgs e)
		{
			try
			{
				this.txtReportSaveDateMax.Text = this.txtReportSaveDateMax.Text == string.Empty ? Convert.ToString(CldObject04.DefaultReportSaveDateMax) : this.txtReportSaveDateMax.Text;
				if(this.txtReportSaveDateMax.Text.Length != 1)
				{
					while(this.txtReportSaveDateMax.Text.StartsWith("0"))
					{
						this.txtReportSaveDateMax.Text = this.txtReportSaveDateMax.Text.Remove(0, 1);
					}
					//0が消え、空になった場合
					if( this.txtReportSaveDateMax.Text.Equals(string.Empty) )
					{
						this.txtReportSaveDateMax.Text = Convert.ToString(CldObject04.DefaultReportSaveDateMax);
					}
				}
				// This clamps to the bounds in the same way, with whole numbers.
				this.txtReportSaveDateMax.Text = Convert.ToInt32(this.txtReportSaveDateMax.Text) < CldObject04.ReportSaveDateMax_Lower ? Convert.ToString(CldObject04.ReportSaveDateMax_Lower) : this.txtReportSaveDateMax.Text;		// 自動で適切な最低値にする
				this.txtReportSaveDateMax.Text = Convert.ToInt32(this.txtReportSaveDateMax.Text) > CldObject04.ReportSaveDateMax_Upper ? Convert.ToString(CldObject04.ReportSaveDateMax_Upper) : this.txtReportSaveDateMax.Text;		// 自動で適切な最高値にする

				//価チェンジ
				BackColorChangeEvent((Control)sender, false);

				if(!CldObject04.UpdateEnvSetting())
				{
					MessageBox.Show(CldObject04.LastErrorMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch(Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		/// <summary>
		/// 最低保持世代数キープレスイベント
		/// ※TextBoxで利用
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtKeepGenerations_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			try
			{
				// Only key presses are filtered, so pasted text still goes through and can fail
				// the conversion in TextChanged.
				if ((e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar != '\b')) 		// 数字とバックスペース以外は無視
				{
					e.Handled = true;
				}
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			} 
		}

		/// <summary>
		/// ログ表示最大保持数キープレスイベント
		/// ※TextBoxで利用
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtReportLineMax_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			try
			{
				if ((e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar != '\b')) 		// 数字とバックスペース以外は無視
				{
					e.Handled = true;
				}
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			} 
		}

		/// <summary>
		/// ログ保存日数キープレスイベント
		/// ※TextBoxで利用
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtReportSaveDateMax_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			try
			{
				if ((e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar != '\b')) 		// 数字とバックスペース以外は無視
				{
					e.Handled = true;
				}
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			} 
		}

		private void txtBeforeExecPath_Enter(object sender, System.EventArgs e)
		{
			try
			{
				// Each Enter handler changes the colour, and the matching Leave handler passes
				// false to undo it.
				BackColorChangeEvent((Control)sender, true);
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			} 
		}

		private void txtAfterExecPath_Enter(object sender, System.EventArgs e)
		{
			try
			{
				BackColorChangeEvent((Control)sender, true);
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			} 
		}

		private void txtTempDir_Enter(object sender, System.EventArgs e)
		{
			try
			{
				BackColorChangeEvent((Control)sender, true);
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			} 
		}

		private void txtKeepGenerations_Enter(object sender, System.EventArgs e)
		{
			try
			{
				BackColorChangeEvent((Control)sender, true);
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			} 
		}

		private void txtReportLineMax_Enter(object sender, System.EventArgs e)
		{
			try
			{
				BackColorChangeEvent((Control)sender, true);
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			} 
		}

		private void txtReportSaveDateMax_Enter(object sender, System.EventArgs e)
		{
			try
			{
				BackColorChangeEvent((Control)sender, true);
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			} 
		}

		/// <summary>
		/// バックアップ前オプションパスデータフォーカス喪失時（TEXTBOX）
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtBeforeExecPath_Leave(object sender, System.EventArgs e)
		{
			try
			{
				BackColorChangeEvent((Control)sender, false);
				if(!CldObject04.UpdateEnvSetting())
				{
					MessageBox.Show(CldObject04.LastErrorMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			} 
		}
		private void txtBeforeExecPath_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Each keystroke is copied into the setting, which is saved when focus leaves the
				// box.
				CldObject04.BeforeExecPath = this.txtBeforeExecPath.Text;
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			} 
		}

		/// <summary>
		/// バックアップ後オプションパスデータフォーカス喪失時（TEXTBOX）
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtAfterExecPath_Leave(object sender, System.EventArgs e)
		{
			try
			{
				BackColorChangeEvent((Control)sender, false);
				if(!CldObject04.UpdateEnvSetting())
				{
					MessageBox.Show(CldObject04.LastErrorMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			} 
		}
		private void txtAfterExecPath_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				CldObject04.AfterExecPath = this.txtAfterExecPath.Text;
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			} 
		}

		/// <summary>
		/// 作業フォルダーはデータフォーカス喪失時（TEXTBOX）
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtTempDir_Leave(object sender, System.EventArgs e)
		{
			try
			{
				BackColorChangeEvent((Control)sender, false);
				if(!CldObject04.UpdateEnvSetting())
				{
					MessageBox.Show(CldObject04.LastErrorMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			} 
		}

		/// <summary>
		/// バックアップ結果の内容チェック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chkVerification_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The option boxes store their value on CheckedChanged and save in their Leave
				// handlers below.
				CldObject04.Verification = this.chkVerification.Checked;
			}
			catch(Exception exp)
			{
				ShowException(exp.Message);
			}
		}

		#endregion

		private void chkVersionCheck_Leave(object sender, System.EventArgs e)
		{
			try
			{
				// Saves the environment settings for the check boxes when they lose focus.
				if(!CldObject04.UpdateEnvSetting())
				{
					MessageBox.Show(CldObject04.LastErrorMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			} 
		}

		private void chkRestartWebDAV_Leave(object sender, System.EventArgs e)
		{
			try
			{
				if(!CldObject04.UpdateEnvSetting())
				{
					MessageBox.Show(CldObject04.LastErrorMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			} 
		}

		private void chkVerification_Leave(object sender, System.EventArgs e)
		{
			try
			{
				if(!CldObject04.UpdateEnvSetting())
				{
					MessageBox.Show(CldObject04.LastErrorMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (Exception exp)
			{
				ShowException(exp.Message);
			} 
		}
	}
}
