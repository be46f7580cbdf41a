using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

using Com.Sydevan.GET.BusinessLayer.BusinessObjects;
using Com.Sydevan.GET.BusinessLayer.Dictionary;

namespace Com.Sydevan.GET.ClientApp {
	/// <summary>
	/// A class that serves as an entity pool.
	/// I.e. it serves as a storage mean for entities, that can be
	/// saved/loaded from disk and sent over the network.
	/// It is a wrapper class (basically) for efficient BOEntityLists.
	/// 
	/// This pool may or may not be single-typed, but usually it is.
	/// Note that an empty pool is NOT single-typed.
	/// </summary>
	public sealed class EntityPool {
		private BOEntityList _entities;
		private Exception _lastErr;

		#region Construction and destruction

		/// <summary>
		/// Constructs a new empty EntityPool
		/// </summary>
		public EntityPool() {
			_entities = new BOEntityList();
			_lastErr = null;
		}

		#endregion

		#region Properties and methods

		/// <summary>
		/// Gets the underlying entity list of this pool
		/// </summary>
		public BOEntityList Entities { get { return _entities; } }

		/// <summary>
		/// Gets the amount of entities in this pool
		/// </summary>
		public int Count { get { return _entities.Count; } }

		/// <summary>
		/// Gets the entity definition for the entities in this pool if the entities in it
		/// have the same type (entity-def).
		/// </summary>
		public BOEntityDef EntityDef { get { return (SingleTyped ? (_entities.Count > 0 ? _entities[0].Type : null) : null); } }

		/// <summary>
		/// Gets an array containing all the entities in this list
		/// for easy iteration
		/// </summary>
		/// <returns>An arra of the entities in this list</returns>
		public BOEntity[] ToArray() {
			return _entities.ToArray();
		}

		/// <summary>
		/// Gets the list of entities of the specified type
		/// </summary>
		/// <param name="def">The entity type of which we wish
		/// to receive the entity list</param>
		/// <returns>null if the given type is not found, otherwise
		/// an entitylist containing all the entities that belong to that type</returns>
		public BOEntityList GetEntities(BOEntityDef def) {
			// An empty pool returns null rather than an empty list. A non-empty pool with no match
			// returns an empty list.
			if (_entities.Count == 0)
				return null;
			// The matching entities are placed in a new list. The pool's own list is not returned.
			return new BOEntityList(_entities.FindAll((BOEntity e) => { return (e.Type == def); }
			));
		}

		public BOList ToBOList() {
			BOList ret = new BOList(_entities.Count);
			foreach (BOEntity e in _entities)
				ret.Add(e);
			return ret;
		}

		/// <summary>
		/// Appends a copy of the given list to this pool,
		/// every item THAT DOESN'T ALREADY EXIST in this pool will be appended
		/// </summary>
		/// <param name="list">The list to append</param>
		public int Append(IEnumerable<BOEntity> list) {
			int ret = 0;
			foreach (BOEntity e in list) {
				// Duplicates are skipped by Contains, so the returned count is only the entities
				// actually added. This is a linear search per item.
				if (!_entities.Contains(e)) {
					_entities.Add(e);
					ret++;
				}
			}
			return ret;
		}

		/// <summary>
		/// Appends a single entity to this pool
		/// </summary>
		/// <param name="single">The entity to append</param>
		/// <returns>Whether or not it was actually appended.
		/// No add will be made if it already exists in the pool</returns>
		public bool Append(BOEntity single) {
			if (_entities.Contains(single))
				return false;

			_entities.Add(single);
			return true;
		}

		/// <summary>
		/// Checks whether this entity is contained in this pool.
		/// </summary>
		/// <param name="entity">The entity to look for</param>
		/// <returns>True if the entity is contained, false otherwise</returns>
		public bool Contains(BOEntity entity) {
			return _entities.Contains(entity);
		}

		/// <summary>
		/// Clears the entire pool of entities
		/// </summary>
		public void Clear() {
			_entities.Clear();
		}

		/// <summary>
		/// Removes the specified entity from the pool if it exists.
		/// This is the only implemented Remove function, because it is the
		/// one that makes sense here!
		/// </summary>
		/// <param name="entity">The entity to remove</param>
		/// <returns>A value telling whether or not the entity
		/// was in the pool (and thus removed)</returns>
		public bool Remove(BOEntity entity) {
			// Contains is checked first so the return value tells whether the entity was present.
			if (!_entities.Contains(entity))
				return false;

			_entities.Remove(entity);
			return true;
		}

		/// <summary>
		/// Gets a value telling whether or not all the entities in this
		/// pool are of the same entity type
		/// NOTE: an EMPTY entity pool is NOT single typed!
		/// </summary>
		public bool SingleTyped {
			get {
				// An empty pool reports false, so EntityDef is null for it.
				if (_entities.Count == 0)
					return false;

				// The first entity's type becomes the reference. Every later entity is compared
				// against it by reference equality on BOEntityDef.
				BOEntityDef e = null;
				bool allSame = true;
				foreach (BOEntity ent in _entities) {
					if (e == null)
						e = ent.Type;
					else if (ent.Type != e) {
						allSame = false;
						break;
					}
				}
				return allSame;
			}
		}

		/// <summary>
		/// Gets the last occured exception during save to/ load from/ conversion to
		/// </summary>
		public Exception LastError { get { return _lastErr; } }

		/// <summary>
		/// Saves the current entity pool to a file
		/// If the file already exists, the file is first backed up
		/// </summary>
		/// <param name="fileName">The name of the file to save to</param>
		/// <param name="backup">Whether or not to create a copy of the
		/// existing file</param>
		/// <returns>A value telling whether or not the file was succesfully saved</returns>
		public bool SaveToFile(string fileName, bool backup) {
			// The backup overwrites any existing ".bak". If the copy fails, nothing is written and
			// the original file stays untouched.
			if (File.Exists(fileName)) {
				if (backup) {
					try {
						File.Copy(fileName, fileName + ".bak", true);
					} catch (Exception e) {
						_lastErr = new Exception("Failed to create backup copy of \"" + fileName + "\"", e);
						return false;
					}
				}
			}
			FileStream fs = null;

			try {
				// FileMode.Create truncates an existing file, so a failed SaveToStream after this
				// point leaves the file incomplete.
				fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
			} catch (Exception ex) {
				_lastErr = ex;
				return false;
			}
			// The stream is closed only after SaveToStream returns. SaveToStream catches its own
			// errors and reports them through LastError.
			bool ret = SaveToStream(fs);
			fs.Close();
			return ret;
		}

		/// <summary>
		/// Saves the pool to a stream
		/// </summary>
		/// <param name="stream">The stream to save to
		/// NOTE: This stream must support writing!</param>
		/// <returns>A value telling whether or not the data was written to the stream successfully</returns>
		public bool SaveToStream(Stream stream) {
			//Validate input
			if (stream == null)
				throw new ArgumentNullException("stream");
			// A null stream throws, but a non-writable stream is reported through LastError and
			// false, like the other save failures.
			if (!stream.CanWrite) {
				_lastErr = new Exception("Cannot write to stream");
				return false;
			}
			try {
				BinaryWriter writer = new BinaryWriter(stream);
				// The flag written is the negation of SingleTyped, so true means each record
				// carries its own type name. LoadFromStream reads it with the same meaning.
				bool typePerRecord = !SingleTyped;
				writer.Write(typePerRecord);//Indicate whether or not it is single-typed
				writer.Write(_entities.Count);//save amount of entities.

				// The checksum starts at 0x0AAAAAAA and is XORed with every ID. For IDs 1 and 2 it
				// is 0x0AAAAAAA ^ 1 ^ 2 = 0x0AAAAAA9. LoadFromStream uses the same seed, so both
				// must change together.
				int checkSum = 0x0AAAAAAA;
				string curTypeName = null;
				foreach (BOEntity ent in _entities) {
					//Write type if needed
					if (typePerRecord || (!typePerRecord && curTypeName == null)) {
						curTypeName = ent.TypeName;
						writer.Write(curTypeName);
					}
					//Write ID
					writer.Write(ent.ID);
					checkSum = checkSum ^ ent.ID;
				}
				writer.Write(checkSum);
				writer.Flush();
			} catch (Exception e) {
				_lastErr = e;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Loads the entity pool from a file
		/// If this pool already contains data, the old data
		/// is lost and replaced with the loaded contents
		/// </summary>
		/// <param name="fileName">The file from which to load</param>
		/// <returns>A value telling whether or not the pool was succesfully loaded from file</returns>
		public bool LoadFromFile(string fileName) {
			// A missing file throws instead of returning false. Only open and read errors go to
			// LastError.
			if (!File.Exists(fileName))
				throw new ArgumentException("File does not exist", "fileName");
			FileStream fs = null;

			try {
				fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
			} catch (Exception ex) {
				_lastErr = ex;
				return false;
			}
			bool ret = LoadFromStream(fs);
			fs.Close();
			return ret;
		}

		/// <summary>
		/// Loads the entity pool from a stream
		/// If this pool already contains data, the old data
		/// is lost and replaced with the loaded contents
		/// </summary>
		/// <param name="stream">The stream from which to load</param>
		/// <returns>A value telling whether or not the pool was succesfully loaded from a stream</returns>
		public bool LoadFromStream(Stream stream) {
			if (stream == null)
				throw new ArgumentNullException("stream");
			if (!stream.CanRead) {
				_lastErr = new Exception("Cannot read from stream!");
				return false;
			}
			// The old contents are dropped before reading. If the read fails, the pool is left
			// empty or holding a partial load, and false is returned.
			_entities.Clear();
			try {
				BinaryReader reader = new BinaryReader(stream);
				bool typePerRecord = reader.ReadBoolean();
				int amount = reader.ReadInt32();
				// The stored count is used as the initial capacity. A damaged or truncated stream
				// makes the loop fail and end in the catch.
				_entities = new BOEntityList(amount);
				int id;
				int checkSum = 0x0AAAAAAA;
				string type = null;
				// This mirrors the writer: when the flag is false, a single type name precedes all
				// IDs and is applied to every loaded entity.
				if (!typePerRecord)
					type = reader.ReadString();
				for (int i = 0; i < amount; i++) {
					if (typePerRecord)
						type = reader.ReadString();
					id = reader.ReadInt32();
					checkSum = checkSum ^ id;
					_entities.Add(new BOEntity(type, id));
				}
				// Reordering IDs gives the same XOR, so this check catches changed values but not
				// swapped records.
				if (checkSum != reader.ReadInt32())
					throw new Exception("Error check is wrong");
			} catch (Exception e) {
				_lastErr = e;
				return false;
			}
			return true;
		}

		#endregion

		#region Destruction, Casting and conversion

		~EntityPool() {
			_entities = null;
		}

		/// <summary>
		/// This builds the same list as ToBOList.
		/// </summary>
		public static explicit operator BOList(EntityPool pool) {
			BOList ret = new BOList(pool.Count);
			foreach (BOEntity ent in pool.Entities)
				ret.Add(ent);
			return ret;
		}

		public override String ToString() {
			if (_entities != null)
				return _entities.ToString();
			return "Empty pool";
		}

		public override Int32 GetHashCode() {
			// The hash follows the underlying list, so it is 0 only after the finalizer has
			// cleared the field.
			if (_entities != null)
				return _entities.GetHashCode();
			return 0;
		}
		#endregion
	}
}
