// STAND-IN: the simulated instrument behind the SNP master stand-in (see SNPMaster.cs). Its units
// come from Instrument.xml beside this assembly, or from a test. A unit answers on its FI and,
// once the IM serves it, on its update FI; it keeps a table of variables and the firmware images
// it receives, so a run can be checked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

public class Instrument
{
    public class Fi
    {
        public byte FIID;
        public UInt32 LocFIAdr;
        public Unit Unit;
    }

    public List<Unit> Units = new List<Unit>();
    /// <summary>How long the IM stays away when it reboots after an image that is not its last.</summary>
    public int RebootMs = 500;
    private List<Fi> _Fis = new List<Fi>();
    private UInt32 _NextAdr;

    /// <summary>Reads the units of an instrument file; null reads Instrument.xml beside this assembly.</summary>
    public static Instrument Load(string Path)
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(Path ?? System.IO.Path.Combine(System.IO.Path.GetDirectoryName(new Uri(typeof(Instrument).Assembly.CodeBase).LocalPath), "Instrument.xml"));
        Instrument inst = new Instrument();
        foreach (XmlElement e in doc.DocumentElement.GetElementsByTagName("Unit"))
        {
            Unit u = new Unit(e.GetAttribute("Name"), Convert.ToByte(e.GetAttribute("FI")), Convert.ToByte(e.GetAttribute("FI_UPDATE")),
                Convert.ToUInt32(e.GetAttribute("HW")), Convert.ToUInt32(e.GetAttribute("SerNo")), e.GetAttribute("Version"),
                e.GetAttribute("Programs").Split(' ').Select(s => Convert.ToUInt16(s)).ToArray());
            if (e.HasAttribute("Package"))
                u.Variables[Unit.VAR_PACKAGE_VERSION] = Unit.Version(e.GetAttribute("Package"));
            inst.Units.Add(u);
        }
        return inst;
    }

    /// <summary>A unit comes: its FI registers.</summary>
    public void Add(Unit u)
    {
        Units.Add(u);
        SNPMaster.Post(() => Register(u.FIID, u));
    }

    /// <summary>A unit goes: its FIs leave the list.</summary>
    public void Remove(Unit u)
    {
        Units.Remove(u);
        SNPMaster.Post(() => Unregister(f => f.Unit == u));
    }

    internal void PowerOn()
    {
        foreach (Unit u in Units)
            Register(u.FIID, u);
    }

    internal void PowerOff()
    {
        lock (_Fis)
            _Fis.Clear();
    }

    internal Fi Find(byte FIID)
    {
        lock (_Fis)
            return _Fis.Find(f => f.FIID == FIID);
    }

    internal SNPFIListEntry[] List()
    {
        lock (_Fis)
            return _Fis.Select(f => new SNPFIListEntry { FIID = f.FIID, LocFIAdr = f.LocFIAdr, SerNum = f.Unit.SerNo, Initialized = true }).ToArray();
    }

    /// <summary>The IM serves the update FIs of its units that are in the list.</summary>
    internal void Serve(byte[] FIUpdList)
    {
        foreach (Unit u in Units.ToArray())
            if (u.UpdateFIID != u.FIID && FIUpdList.Contains(u.UpdateFIID) && Find(u.UpdateFIID) == null)
                Register(u.UpdateFIID, u);
    }

    /// <summary>The IM and the update FIs it served go, and the IM comes back after RebootMs.</summary>
    internal void Reboot(Unit IM)
    {
        Unregister(f => f.Unit == IM || f.FIID != f.Unit.FIID);
        SNPMaster.Post(() => Register(IM.FIID, IM), RebootMs);
    }

    /// <summary>An FI reports itself initialized, then the new FI is notified.</summary>
    private void Register(byte FIID, Unit u)
    {
        Fi fi = new Fi { FIID = FIID, LocFIAdr = ++_NextAdr, Unit = u };
        lock (_Fis)
            _Fis.Add(fi);
        byte[] init = new byte[10];
        init[0] = 11; // INITIALIZED
        init[1] = FIID;
        BitConverter.GetBytes(u.SerNo).CopyTo(init, 2);
        SNPMaster.Deliver(0, FIID, 0x08, fi.LocFIAdr, init);
        SNPMaster.Notify(SNPMaster.ON_SNPFI_NEW);
    }

    /// <summary>Gone FIs leave the list and are notified.</summary>
    private void Unregister(Predicate<Fi> Which)
    {
        lock (_Fis)
            _Fis.RemoveAll(Which);
        SNPMaster.Notify(SNPMaster.ON_SNPFI_GONE);
    }
}

public class Unit
{
    public const ushort REQ = 0x4000, RES = 0x8000, EVT = 0xC000;
    public const byte OK = 0, FAILED = 1;
    // Functions of every unit, of the IM and of the update FIs, and their events
    public const ushort F_GET_VARIABLE = 90, F_STORE_VARIABLE = 93, EV_STORE_VARIABLE = 93,
        F_START_UPDATE = 102, F_UPDATE_WRITE_SECTOR = 103, F_START_UPDATE_BOOTLOADER = 201, EV_UPDATE = 20, EV_UPDATE_COMPLETED = 21,
        F_GET_LOCK = 160, F_TRY_KEY = 161, F_FLASH_RESTART = 163, F_PREPARE_UPDATE = 179, EV_INSTRUMENT_READY = 102;
    public const ushort VAR_HW_VERSION = 95, VAR_SERIAL_NR = 98, VAR_PROG_VERSION = 99, VAR_PACKAGE_VERSION = 123;

    public string Name;
    public byte FIID;
    public byte UpdateFIID;
    public UInt32 SerNo;
    /// <summary>The program types an update asks for, in order.</summary>
    public ushort[] Programs;
    /// <summary>Block length asked for after each written sector.</summary>
    public ushort BlockLen = 256;
    public Dictionary<ushort, byte[]> Variables = new Dictionary<ushort, byte[]>();
    /// <summary>Every variable stored, in order.</summary>
    public List<KeyValuePair<ushort, byte[]>> Stored = new List<KeyValuePair<ushort, byte[]>>();
    /// <summary>The images received, by program type.</summary>
    public Dictionary<ushort, byte[]> Images = new Dictionary<ushort, byte[]>();
    /// <summary>Set by a test: the unit answers nothing.</summary>
    public bool Silent;
    /// <summary>Set by a test: every write sector is answered with an error status.</summary>
    public bool FailWriteSector;
    private int _NextProgram;
    private MemoryStream _Receiving = new MemoryStream();

    public Unit(string Name, byte FIID, byte UpdateFIID, UInt32 HW, UInt32 SerNo, string AppVersion, params ushort[] Programs)
    {
        this.Name = Name;
        this.FIID = FIID;
        this.UpdateFIID = UpdateFIID;
        this.SerNo = SerNo;
        this.Programs = Programs;
        Variables[VAR_HW_VERSION] = BitConverter.GetBytes(HW);
        Variables[VAR_SERIAL_NR] = BitConverter.GetBytes(SerNo);
        Variables[VAR_PROG_VERSION] = Version(AppVersion);
    }

    /// <summary>The IM is the unit that is updated through its own FI.</summary>
    public bool IsIM
    {
        get { return FIID == UpdateFIID; }
    }

    /// <summary>"V1.2.3" as the instrument keeps it: 'V', 1, 2, 3.</summary>
    public static byte[] Version(string Text)
    {
        string[] parts = Text.Substring(1).Split('.');
        return new byte[] { (byte)Text[0], Convert.ToByte(parts[0]), Convert.ToByte(parts[1]), Convert.ToByte(parts[2]) };
    }

    /// <summary>Sends an event from this unit's FI, as a test asks.</summary>
    public void SendEvent(ushort FunctID, params byte[] Payload)
    {
        SNPMaster.Post(() =>
        {
            Instrument.Fi fi = SNPMaster.Instrument.Find(FIID);
            if (fi != null)
                Send(fi, 0, EVT, FunctID, Payload);
        });
    }

    internal void Handle(Instrument.Fi fi, byte Sender, byte[] Data)
    {
        ushort word = BitConverter.ToUInt16(Data, 0);
        if ((word & 0xC000) != REQ || Silent)
            return;
        ushort funct = (ushort)(word & 0x3FFF);
        byte[] p = Data.Skip(2).ToArray();
        bool update = fi.FIID == UpdateFIID;
        byte[] value;
        switch (funct)
        {
            case F_GET_VARIABLE:
                if (Variables.TryGetValue(BitConverter.ToUInt16(p, 0), out value))
                    Send(fi, Sender, RES, funct, Concat(new byte[] { OK }, p.Take(2), value));
                else
                    Send(fi, Sender, RES, funct, Concat(new byte[] { FAILED }, p.Take(2)));
                break;
            case F_STORE_VARIABLE:
                ushort id = BitConverter.ToUInt16(p, 0);
                Variables[id] = p.Skip(2).ToArray();
                Stored.Add(new KeyValuePair<ushort, byte[]>(id, Variables[id]));
                Send(fi, Sender, RES, funct, Concat(new byte[] { OK }, p.Take(2)));
                Send(fi, Sender, EVT, EV_STORE_VARIABLE, Concat(new byte[] { OK }, p.Take(2)));
                break;
            case F_GET_LOCK:
                Send(fi, Sender, RES, funct, Concat(new byte[] { OK }, BitConverter.GetBytes((uint)new Random().Next())));
                break;
            case F_TRY_KEY:
                // The unlock algorithm is not simulated: every key is refused.
                Send(fi, Sender, RES, funct, new byte[] { FAILED });
                break;
            case F_PREPARE_UPDATE:
                SNPMaster.Instrument.Serve(p);
                Send(fi, Sender, RES, funct, new byte[] { OK });
                break;
            case F_FLASH_RESTART:
                Send(fi, Sender, RES, funct, new byte[] { OK });
                Send(fi, Sender, EVT, EV_INSTRUMENT_READY, new byte[0]);
                break;
            case F_START_UPDATE:
            case F_START_UPDATE_BOOTLOADER:
                if (!update)
                    goto default;
                // The bootloader start is acknowledged as a start update.
                _Receiving = new MemoryStream();
                Send(fi, Sender, RES, F_START_UPDATE, new byte[] { OK });
                Send(fi, Sender, EVT, EV_UPDATE, BitConverter.GetBytes(Programs[Math.Min(_NextProgram, Programs.Length - 1)]));
                break;
            case F_UPDATE_WRITE_SECTOR:
                if (!update)
                    goto default;
                if (FailWriteSector)
                {
                    Send(fi, Sender, RES, funct, Concat(new byte[] { FAILED }, BitConverter.GetBytes(BlockLen)));
                    break;
                }
                _Receiving.Write(p, 4, BitConverter.ToUInt16(p, 2));
                Send(fi, Sender, RES, funct, Concat(new byte[] { OK }, BitConverter.GetBytes(BlockLen)));
                if (p[0] == 1)
                {
                    Images[Programs[Math.Min(_NextProgram, Programs.Length - 1)]] = _Receiving.ToArray();
                    Send(fi, Sender, EVT, EV_UPDATE_COMPLETED, new byte[] { OK });
                    if (++_NextProgram < Programs.Length && IsIM)
                        SNPMaster.Instrument.Reboot(this);
                }
                break;
            default:
                Send(fi, Sender, RES, funct, new byte[] { OK });
                break;
        }
    }

    private static byte[] Concat(params IEnumerable<byte>[] Parts)
    {
        return Parts.SelectMany(b => b).ToArray();
    }

    private static void Send(Instrument.Fi fi, byte To, ushort MsgType, ushort FunctID, byte[] Payload)
    {
        SNPMaster.Deliver(To, fi.FIID, 0, fi.LocFIAdr, Concat(BitConverter.GetBytes((ushort)(MsgType | FunctID)), Payload));
    }
}
