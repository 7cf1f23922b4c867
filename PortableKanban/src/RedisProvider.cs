/*
 * Keeps the board's entities in a Redis database and mirrors them in the base class cache. Sync
 * loads every list; Store and StoreAll write after comparing timestamps with the server copy; the
 * delete methods remove data on the server before touching the cache. Each write or delete
 * publishes a JSON UpdateMessage tagged with this instance's client id. When AutoUpdate is on, a
 * background thread hands messages from other clients to the UI thread, where ProcessUpdateMessage
 * refreshes the cache and raises OnUpdateMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ServiceStack;
using ServiceStack.Redis;
using ServiceStack.Text;
using PortableKanban.Data;
using System.Threading;
using View = PortableKanban.Data.View;

namespace PortableKanban
{
	internal class RedisProvider: KanbanProvider
	{
		/// <summary>
		/// Server text for error messages, built from the settings on first read. For example,
		/// server S, port 6379 and index 2 give "S:6379[2]". It is rebuilt only while the stored
		/// value is blank.
		/// </summary>
		public string DataPath
		{
			get
			{
				if (string.IsNullOrWhiteSpace(_dataPath))
				{
					_dataPath = Settings.Instance.RoamingSettings.DbServer + ":" + Settings.Instance.RoamingSettings.DbPort + "[" + Settings.Instance.RoamingSettings.DbIndex + "]";
				}

				return _dataPath;
			}

			private set
			{
				_dataPath = value;
			}
		}

		private RedisClient _client;

		/// <summary>
		/// Called before each server operation. A client whose Ping throws is quit, disposed and
		/// dropped, so the block below builds a fresh one from the settings.
		/// </summary>
		private void Connect()
		{
			if (_client != null)
			{
				try
				{
					_client.Ping();
				}
				catch
				{
					try
					{
						_client.Quit();
					}
					catch
					{
						//ignore - already disconnected
					}
					finally
					{
						_client.Dispose();
						_client = null;
					}
				}
			}

			if (_client == null)
			{
				_client = new RedisClient(Settings.Instance.RoamingSettings.DbServer, Settings.Instance.RoamingSettings.DbPort);

				if (!string.IsNullOrWhiteSpace(Settings.Instance.RoamingSettings.DbPassword))
				{
					_client.Password = Settings.Instance.RoamingSettings.DbPassword;
				}

				_client.NamespacePrefix = "pk:";
				_client.Init();
				_client.Db = Settings.Instance.RoamingSettings.DbIndex;
			}
		}

		/// <summary>
		/// Random for each provider instance. Every published message carries it so the listener
		/// can skip what this instance sent.
		/// </summary>
		protected Guid _clientId = Guid.NewGuid();
		private const string _updateChannel = "pk:update";
		private Thread _subThread;
		private RedisClient _subClient;

		public RedisProvider(string dataPath, IWin32Window owner)
			: base(dataPath, owner)
		{
			// Colours and fonts are stored as the local data file stores them.
			Settings.SetJsonSerializationRoutines();
			Sync();
		}

		/// <summary>
		/// Writes one entity after an optimistic check. For example, both clients read stamp 100,
		/// then the other saves and the server holds 200. Saving here sees 100 ≠ 200 and asks, with
		/// No as the default. Each write restamps the entity with the current UTC ticks. A null
		/// argument is returned unchanged.
		/// </summary>
		public override T Store<T>(T entity)
		{
			if (entity == null)
			{
				return entity;
			}

			try
			{
				Connect();

				// Get finds nothing for this id, so the entity is treated as new and written
				// without comparing it to the server.
				if (Get<T>(entity.Id) == null)
				{
					entity.TimeStamp = DateTime.UtcNow.Ticks;
					_client.Store<T>(entity);
					UpdateCache(entity);
				}
				else
				{
					T original = _client.GetById<T>(entity.Id);

					if (original == null)
					{
						MessageBox.Show(_owner, "The " + typeof(T).Name.ToLower() + " has been deleted by another user.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						// Calls the base Delete rather than this class's override, so only the
						// local copy goes and no server delete or message follows.
						base.Delete<T>(entity.Id);
					}
					else if (entity.TimeStamp != original.TimeStamp)
					{
						if (MessageBox.Show(_owner, "The " + typeof(T).Name.ToLower() + " has been changed by another user. If you save it, you will overwrite the changes the other user made.\nWould you like to save it?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
						{
							entity.TimeStamp = DateTime.UtcNow.Ticks;
							_client.Store<T>(entity);
							UpdateCache(entity);
						}
						else
						{
							// Declining keeps the other user's version: the server copy replaces
							// the local one in the cache and is returned to the caller.
							entity = original;
							UpdateCache(entity);
						}
					}
					else
					{
						entity.TimeStamp = DateTime.UtcNow.Ticks;
						_client.Store<T>(entity);
						UpdateCache(entity);
					}
				}

				// Reached from every branch above, including the deleted and declined ones.
				PublishMessage<T>(UpdateMessage.UpdateOperation.Store, new List<Guid>() { entity.Id });

				_status = true;
			}
			catch (Exception ex)
			{
				// The caller still gets an entity back; _status records the failure.
				_status = false;
				MessageBox.Show(_owner, "Failed to update data on " + DataPath + "\n" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			return entity;
		}

		/// <summary>
		/// Applies Store's per-entity rules, but a declined entity is replaced by the server copy
		/// inside the caller's list, and one message lists every id handled. If an exception stops
		/// the loop, entities already written stay written and no message is sent.
		/// </summary>
		public override void StoreAll<T>(List<T> entities)
		{
			if (entities == null)
			{
				return;
			}

			List<Guid> ids = new List<Guid>();

			try
			{
				Connect();

				// Iterates a copy because the declined branch assigns into entities, which would
				// break enumeration of the list itself.
				foreach (T entity in entities.ToList())
				{
					if (Get<T>(entity.Id) == null)
					{
						entity.TimeStamp = DateTime.UtcNow.Ticks;
						_client.Store<T>(entity);
						UpdateCache(entity);
						ids.Add(entity.Id);
					}
					else
					{
						T original = _client.GetById<T>(entity.Id);

						if (original == null)
						{
							MessageBox.Show(_owner, "The " + typeof(T).Name.ToLower() + " has been deleted by another user.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							base.Delete<T>(entity.Id);
						}
						else if (entity.TimeStamp != original.TimeStamp)
						{
							if (MessageBox.Show(_owner, "The " + typeof(T).Name.ToLower() + " has been changed by another user. If you save it, you will overwrite the changes the other user made.\nWould you like to save it?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
							{
								entity.TimeStamp = DateTime.UtcNow.Ticks;
								_client.Store<T>(entity);
								UpdateCache(entity);
								ids.Add(entity.Id);
							}
							else
							{
								entities[entities.IndexOf(entity)] = original;
								UpdateCache(original);
								ids.Add(entity.Id);
							}
						}
						else
						{
							entity.TimeStamp = DateTime.UtcNow.Ticks;
							_client.Store<T>(entity);
							UpdateCache(entity);
							ids.Add(entity.Id);
						}
					}

					_status = true;
				}

				// Ids of entities found deleted on the server are not included, since those were
				// only removed locally.
				PublishMessage<T>(UpdateMessage.UpdateOperation.Store, ids);
			}
			catch (Exception ex)
			{
				_status = false;
				MessageBox.Show(_owner, "Failed to update data on " + DataPath + "\n" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Deletes on the server and announces it. The cache copy is removed only if both steps
		/// succeeded, so a failed delete leaves the local copy in place.
		/// </summary>
		public override void Delete<T>(Guid id)
		{
			try
			{
				Connect();
				_client.DeleteById<T>(id);
				PublishMessage<T>(UpdateMessage.UpdateOperation.Delete, new List<Guid>() { id });

				_status = true;
			}
			catch (Exception ex)
			{
				_status = false;
				MessageBox.Show(_owner, "Failed to delete data from " + DataPath + "\n" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			if (_status)
			{
				base.Delete<T>(id);
			}
		}

		/// <summary>
		/// Batch form of Delete, with one server call and one message for all ids.
		/// </summary>
		public override void DeleteAll<T>(List<Guid> ids)
		{
			try
			{
				Connect();
				_client.DeleteByIds<T>(ids);
				PublishMessage<T>(UpdateMessage.UpdateOperation.Delete, ids);

				_status = true;
			}
			catch (Exception ex)
			{
				_status = false;
				MessageBox.Show(_owner, "Failed to delete data from " + DataPath + "\n" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			if (_status)
			{
				base.DeleteAll<T>(ids);
			}
		}

		/// <summary>
		/// Replaces each cache list with the server's full contents, then starts or stops the
		/// listener to match AutoUpdate.
		/// </summary>
		public override void Sync()
		{
			try
			{
				Connect();

				_cache.Columns = _client.GetAll<Column>().ToList();
				_cache.Tasks = _client.GetAll<Task>().ToList();
				_cache.TimeTracks = _client.GetAll<TimeTrack>().ToList();
				_cache.Persons = _client.GetAll<Person>().ToList();
				_cache.Topics = _client.GetAll<Topic>().ToList();
				_cache.Tags = _client.GetAll<Tag>().ToList();
				_cache.Views = _client.GetAll<View>().ToList();
				_cache.Users = _client.GetAll<User>().ToList();

				if (Settings.Instance.RoamingSettings.AutoUpdate)
				{
					Subscribe();
				}
				else
				{
					Unsubscribe();
				}

				_status = true;
			}
			catch (Exception ex)
			{
				_status = false;
				MessageBox.Show(_owner, "Failed to get data from " + DataPath + "\n" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Also runs after a failure, so every list is at least empty, never null. Lists
				// loaded before the failure keep their new contents; the rest keep what they held.
				if (_cache.Columns == null)
				{
					_cache.Columns = new List<Column>();
				}

				if (_cache.Tasks == null)
				{
					_cache.Tasks = new List<Task>();
				}

				if (_cache.TimeTracks == null)
				{
					_cache.TimeTracks = new List<TimeTrack>();
				}

				if (_cache.Persons == null)
				{
					_cache.Persons = new List<Person>();
				}

				if (_cache.Topics == null)
				{
					_cache.Topics = new List<Topic>();
				}

				if (_cache.Tags == null)
				{
					_cache.Tags = new List<Tag>();
				}

				if (_cache.Views == null)
				{
					_cache.Views = new List<View>();
				}

				if (_cache.Users == null)
				{
					_cache.Users = new List<User>();
				}
			}
		}

		/// <summary>
		/// Starts the listening thread unless a live one exists, so at most one runs. A finished
		/// thread is forgotten so that it can be replaced.
		/// </summary>
		private void Subscribe()
		{
			if (_subThread != null && !_subThread.IsAlive)
			{
				_subThread = null;
			}

			if (_subThread != null)
			{
				return;
			}

			// The thread uses its own connection because subscribing blocks it. Errors end the
			// thread quietly, and a later Sync with AutoUpdate on starts a new one.
			_subThread = new Thread(x =>
			{
				try
				{
					// Kept in _subClient so Unsubscribe, running on another thread, can release
					// the blocking subscription.
					using (RedisClient client = _subClient = new RedisClient(Settings.Instance.RoamingSettings.DbServer, Settings.Instance.RoamingSettings.DbPort))
					{
						if (!string.IsNullOrWhiteSpace(Settings.Instance.RoamingSettings.DbPassword))
						{
							_subClient.Password = Settings.Instance.RoamingSettings.DbPassword;
						}

						_subClient.NamespacePrefix = "pk:";
						_subClient.Init();
						_subClient.Db = Settings.Instance.RoamingSettings.DbIndex;

						using (IRedisSubscription subscription = _subClient.CreateSubscription())
						{
							subscription.OnSubscribe = channel => { };
							subscription.OnUnSubscribe = channel => { };
							subscription.OnMessage = (channel, msg) =>
							{
								try
								{
									UpdateMessage updateMessage = msg.FromJson<UpdateMessage>();

									// Invoke runs ProcessUpdateMessage on the thread owning the
									// first open form and waits for it, so cache changes happen on
									// the UI thread. Messages that fail to parse or process are
									// dropped.
									if (channel == _updateChannel && updateMessage.ClientId != Guid.Empty && updateMessage.ClientId != _clientId) //ignore self
									{
										((Form1)Application.OpenForms[0]).Invoke(new Action<UpdateMessage>(ProcessUpdateMessage), updateMessage);
									}
								}
								catch (Exception)
								{
								}
							};

							subscription.SubscribeToChannels(_updateChannel); //blocking
						}
					}
				}
				catch (Exception)
				{
				}
			});

			_subThread.Start();
		}

		/// <summary>
		/// Ends the subscription so the listening thread leaves its blocking call, then disposes
		/// that client. Errors are ignored, and a repeated call does nothing.
		/// </summary>
		private void Unsubscribe()
		{
			try
			{
				if (_subClient != null)
				{
					_subClient.UnSubscribe();
					_subClient.Dispose();
					_subClient = null;
				}
			}
			catch
			{
			}
		}

		public override void Dispose()
		{
			Unsubscribe();

			if (_client != null)
			{
				_client.Dispose();
			}
		}

		/// <summary>
		/// Sends through _client, so callers must run Connect first.
		/// </summary>
		private void PublishMessage<T>(UpdateMessage.UpdateOperation operation, List<Guid> ids)
		{
			UpdateMessage updateMessage = new UpdateMessage(_clientId, typeof(T), operation, ids);
			_client.PublishMessage(_updateChannel, updateMessage.ToJson());
		}

		/// <summary>
		/// Applies another client's change. For Store, each id is re-read from the server and
		/// cached if it is still there. For Delete, matching entries leave the cache without any
		/// server call. A type matching none of the base type fields changes nothing.
		/// </summary>
		private void ProcessUpdateMessage(UpdateMessage um)
		{
			if (um.Ids == null)
			{
				return;
			}

			try
			{
				switch (um.Operation)
				{
					case UpdateMessage.UpdateOperation.Store:
						Connect();

						if (um.ObjectType == _columnType)
						{
							foreach (Guid id in um.Ids)
							{
								Column column = _client.GetById<Column>(id);

								if (column != null)
								{
									UpdateCache(column);
								}
							}
						}

						if (um.ObjectType == _taskType)
						{
							foreach (Guid id in um.Ids)
							{
								Task task = _client.GetById<Task>(id);

								if (task != null)
								{
									UpdateCache(task);
								}
							}
						}

						if (um.ObjectType == _timeTrackType)
						{
							foreach (Guid id in um.Ids)
							{
								TimeTrack timeTrack = _client.GetById<TimeTrack>(id);

								if (timeTrack != null)
								{
									UpdateCache(timeTrack);
								}
							}
						}

						if (um.ObjectType == _personType)
						{
							foreach (Guid id in um.Ids)
							{
								Person person = _client.GetById<Person>(id);

								if (person != null)
								{
									UpdateCache(person);
								}
							}
						}

						if (um.ObjectType == _topicType)
						{
							foreach (Guid id in um.Ids)
							{
								Topic topic = _client.GetById<Topic>(id);

								if (topic != null)
								{
									UpdateCache(topic);
								}
							}
						}

						if (um.ObjectType == _tagType)
						{
							foreach (Guid id in um.Ids)
							{
								Tag tag = _client.GetById<Tag>(id);

								if (tag != null)
								{
									UpdateCache(tag);
								}
							}
						}

						if (um.ObjectType == _viewType)
						{
							foreach (Guid id in um.Ids)
							{
								View view = _client.GetById<View>(id);

								if (view != null)
								{
									UpdateCache(view);
								}
							}
						}

						if (um.ObjectType == _userType)
						{
							foreach (Guid id in um.Ids)
							{
								User user = _client.GetById<User>(id);

								if (user != null)
								{
									UpdateCache(user);
								}
							}
						}

						break;
					case UpdateMessage.UpdateOperation.Delete:
						if (um.ObjectType == _columnType)
						{
							_cache.Columns.RemoveAll(x => um.Ids.Contains(x.Id));
						}

						if (um.ObjectType == _taskType)
						{
							_cache.Tasks.RemoveAll(x => um.Ids.Contains(x.Id));
						}

						if (um.ObjectType == _timeTrackType)
						{
							_cache.TimeTracks.RemoveAll(x => um.Ids.Contains(x.Id));
						}

						if (um.ObjectType == _personType)
						{
							_cache.Persons.RemoveAll(x => um.Ids.Contains(x.Id));
						}

						if (um.ObjectType == _topicType)
						{
							_cache.Topics.RemoveAll(x => um.Ids.Contains(x.Id));
						}

						if (um.ObjectType == _tagType)
						{
							_cache.Tags.RemoveAll(x => um.Ids.Contains(x.Id));
						}

						if (um.ObjectType == _viewType)
						{
							_cache.Views.RemoveAll(x => um.Ids.Contains(x.Id));
						}

						if (um.ObjectType == _userType)
						{
							_cache.Users.RemoveAll(x => um.Ids.Contains(x.Id));
						}

						break;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(_owner, "Failed to get data from " + DataPath + "\n" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			// Listeners are told even when applying the change failed; messages with null Ids
			// returned earlier and never get here.
			if (OnUpdateMessage != null)
			{
				OnUpdateMessage(um.ObjectType, um.Ids, um.Operation);
			}
		}
	}
}
