/*
 * Keeps one local save of progress: the scene name, the save point and each item the character
 * holds, serialized as XML into PlayerPrefs. Save writes this data and adds one to the total save
 * count. Load parses it and has CSceneLoader load the scene. Once the scene is loaded, Restore
 * sets the item counts back to the saved ones and, after a death, revives the character.
 * SetPlayDataXml stores XML from outside only if it parses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace PlatformerPro
{
    public class CPlayData
    {
        public string Scene;
        public string SavePoint;
        public List<CSavedItem> Items = new List<CSavedItem>();
    }

    public class CSavedItem
    {
        public string Id;
        public ItemClass Class;
        public int Count;
    }

    // The local play data: scene, save point and the character's item counts, as XML in PlayerPrefs.
    public class CGameLoader : MonoBehaviour
    {
        public static CGameLoader instance;
        const string SaveId = "PlayData";

        void Awake()
        {
            instance = this;
        }

        public static string PlayDataXml { get { return PlayerPrefs.GetString(SaveId, string.Empty); } }

        public static bool SetPlayDataXml(string xml)
        {
            // Null, empty or unparsable XML is rejected and the old data is kept, so this method
            // never stores a string that Load could not read.
            if (Parse(xml) == null)
                return false;
            PlayerPrefs.SetString(SaveId, xml);
            return true;
        }

        static CPlayData Parse(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return null;
            // Only InvalidOperationException is caught, which XmlSerializer raises for malformed
            // or mismatched XML. Any other exception reaches the caller.
            try { return (CPlayData)new XmlSerializer(typeof(CPlayData)).Deserialize(new StringReader(xml)); }
            catch (InvalidOperationException) { return null; }
        }

        public bool HasPlayData()
        {
            // True for any stored string, even one that Parse would reject; in that case Load does
            // nothing.
            return PlayDataXml.Length > 0;
        }

        public void Save(string savePointId)
        {
            CPlayData data = new CPlayData { Scene = CSceneTable.GetSceneName(CAreaInfo.instance.sceneType), SavePoint = savePointId };
            foreach (ItemTypeData item in Items(CharacterLoader.GetCharacterLoader().character).itemData)
                data.Items.Add(new CSavedItem { Id = item.type, Class = item.itemClass, Count = item.count });
            StringWriter writer = new StringWriter();
            new XmlSerializer(typeof(CPlayData)).Serialize(writer, data);
            PlayerPrefs.SetString(SaveId, writer.ToString());
            CTotalSaveCountManager.instance.AddSaveCount();
        }

        public void LoadGame()
        {
            Load(false);
        }

        public void LoadGameWhenDie()
        {
            Load(true);
        }

        // Loads the saved scene; the character arrives at the sign "<scene>-<save point>" and gets the saved items back.
        void Load(bool revive)
        {
            CPlayData data = Parse(PlayDataXml);
            if (data == null)
                return;
            Character ch = CharacterLoader.GetCharacterLoader().character;
            // The arrival spot is the sign named from the scene and the save point, so scene
            // "Cave" with point "3" gives "Cave-3". Restore runs as the load callback with the
            // character captured here.
            CSceneLoader.instance.LoadScene(data.Scene, () => Restore(data, ch, revive), data.Scene + "-" + data.SavePoint, ch, false);
        }

        void Restore(CPlayData data, Character ch, bool revive)
        {
            ItemManager items = Items(ch);
            foreach (ItemTypeData item in items.itemData.ToArray())
            {
                CSavedItem saved = data.Items.Find(s => s.Id == item.type);
                // Brings each held item down to its saved count, or to zero if it was not saved.
                // For example, holding 5 with 2 saved consumes 3, and an unsaved item held 4 times
                // consumes 4.
                items.ConsumeItem(item.type, item.count - (saved == null ? 0 : saved.Count));
            }
            foreach (CSavedItem saved in data.Items)
                items.CollectItem(saved.Class, saved.Id, saved.Count - items.ItemCount(saved.Id));

            if (revive)
            {
                CDieEventHandler handler = ch.GetComponentInChildren<CDieEventHandler>();
                // The revive respawn point is moved to the character's position after the load, so
                // the revival happens there rather than where the character died.
                handler._reviveRespawnPoint.transform.position = ch.transform.position;
                handler.ReviveCharacter();
            }
        }

        static ItemManager Items(Character ch)
        {
            return ch.GetComponentInChildren<ItemManager>();
        }
    }
}
