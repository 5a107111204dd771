/*
 * Models the RE record as attributed properties, each of which stores its value and then calls
 * OnTextChanged so that the record reacts to every edit. Doctor names sit in a fixed 20-slot
 * subfield collection whose entries hold a reference back to this record, so editing a name also
 * reaches OnTextChanged. The nested C関連データ carries patient, insurer and 公費 data alongside the
 * record. It is built either from a 調剤報酬明細 or from an XML list. Within it, C特定器材Map gives
 * injection materials a custom XML form keyed by drug code.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection.Emit;
using System.Xml.Serialization;
using RPPMAN.Enums;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.点数計算;
using RPPMAN.Models;
using RPPMAN.RecordInterfaces;

namespace RPPMAN.Records
{
	/// <summary>
	/// レセプト共通（RE）レコード
	/// </summary>
	[レコード識別情報("RE")]
	public class Cレセプト共通Record : ReceptRecord, Iレセプト共通Record
	{
		#region メンバー変数

		/// <summary>
		/// Readonly and created once in the constructor with room for 20 entries; the 保険医List
		/// setter writes into these slots by index instead of replacing the collection.
		/// </summary>
		private readonly SubFieldCollection<保険医> m_保険医;
		private int m_レセプト番号;
		private Iレセプト種別 m_レセプト種別;
		private DateTime m_調剤年月;
		private string m_氏名;
		private 男女区分コード m_男女区分;
		private DateTime m_生年月日;
		private int? m_給付割合;
		private Iレセプト特記事項List m_レセプト特記事項;
		private string? m_医療機関名称_所在地_コード_都道府県;
		private string? m_医療機関名称_所在地_コード_点数表;
		private string? m_医療機関名称_所在地_コード_医療機関コード;
		private string? m_医療機関名称_所在地_名称;
		private string? m_医療機関名称_所在地_所在地;
		private string? m_麻薬免許番号;
		private string? m_調剤録番号等;
		private string? m_検索番号;
		private DateTime? m_記録条件仕様年月情報;
		private string? m_請求情報;
		private 一部負担金区分コード? m_一部負担金区分;
		private string? m_カタカナ_氏名;

		[項目(15)]
		public IList<保険医> 保険医List
		{
			get { return m_保険医; }
			set
			{
				// Clears every slot first, so assigning a shorter list leaves no old names behind:
				// with three names stored and a one-element list assigned, slot 0 gets the new
				// copy and slots 1 and 2 are null.
				for (var i = 0; i < m_保険医.Count; i++)
				{
					m_保険医[i] = null;
				}
				for (var i = 0; i < value.Count; i++)
				{
					// Copies each element rather than storing it, so that every stored 保険医 has
					// this record as its outer and its 氏名 setter notifies this record.
					m_保険医[i] = new 保険医(this, value[i]);
				}
			}
		}
		#endregion
		public Cレセプト共通Record()
		{
			// Must run before any use of 保険医List, because that setter indexes into this collection
			// and never creates it.
			m_保険医 = new SubFieldCollection<保険医>(20, this);
		}
		/// <summary>
		/// Carries no 項目 attribute, unlike the record items, and is not set by this class.
		/// </summary>
		public C関連データ? 関連データ { get; set; }

		#region プロパティ

		/// <summary>
		/// レセプト番号
		/// </summary>
		[項目(2, 項目Attribute.Modes.数字, 6, 項目Attribute.項目形式Types.可変, true)]
		public int レセプト番号
		{
			get { return m_レセプト番号; }
			set
			{
				m_レセプト番号 = value;
				OnTextChanged();
			}
		}
		/// <summary>
		/// レセプト種別
		/// </summary>
		[項目(3, 項目Attribute.Modes.数字, 4, 項目Attribute.項目形式Types.固定, true)]
		public Iレセプト種別 レセプト種別
		{
			get { return m_レセプト種別; }
			set
			{
				m_レセプト種別 = value;
				OnTextChanged();
			}
		}
		/// <summary>
		/// 調剤年月
		/// </summary>
		[項目(4, 項目Attribute.Modes.数字, 6, 項目Attribute.項目形式Types.固定, true)]
		public DateTime 調剤年月
		{
			get { return m_調剤年月; }
			set
			{
				m_調剤年月 = value;
				OnTextChanged();
			}
		}
		/// <summary>
		/// 氏名
		/// </summary>
		[項目(5, 項目Attribute.Modes.英数または漢字, 40, 項目Attribute.項目形式Types.可変, true)]
		public string 氏名
		{
			get { return m_氏名; }
			set
			{
				m_氏名 = value;
				OnTextChanged();
			}
		}
		/// <summary>
		/// 男女区分
		/// </summary>
		[項目(6, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.固定, true)]
		public 男女区分コード 男女区分
		{
			get { return m_男女区分; }
			set
			{
				m_男女区分 = value;
				OnTextChanged();
			}
		}
		/// <summary>
		/// 生年月日
		/// </summary>
		[項目(7, 項目Attribute.Modes.数字, 8, 項目Attribute.項目形式Types.固定, true)]
		public DateTime 生年月日
		{
			get { return m_生年月日; }
			set
			{
				m_生年月日 = value;
				OnTextChanged();
			}
		}
		/// <summary>
		/// 給付割合
		/// </summary>
		[項目(8, 項目Attribute.Modes.数字, 3, 項目Attribute.項目形式Types.可変)]
		public int? 給付割合
		{
			get { return m_給付割合; }
			set
			{
				m_給付割合 = value;
				OnTextChanged();
			}
		}
		/// <summary>
		/// レセプト特記事項
		/// </summary>
		[項目(9, 項目Attribute.Modes.英数, 10, 項目Attribute.項目形式Types.可変)]
		public Iレセプト特記事項List? レセプト特記事項
		{
			get { return m_レセプト特記事項; }
			set
			{
				m_レセプト特記事項 = value;
				OnTextChanged();
			}
		}
		/// <summary>
		/// 医療機関名称等コード_所在地_コード_都道府県
		/// </summary>
		[項目(10, 項目Attribute.Modes.数字, 2, 項目Attribute.項目形式Types.可変)]
		public string? 医療機関名称_所在地_コード_都道府県
		{
			get { return m_医療機関名称_所在地_コード_都道府県; }
			set
			{
				m_医療機関名称_所在地_コード_都道府県 = value;
				OnTextChanged();
			}
		}
		/// <summary>
		/// 医療機関名称等コード_所在地_コード_点数表
		/// </summary>
		[項目(11, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.可変)]
		public string? 医療機関名称_所在地_コード_点数表
		{
			get { return m_医療機関名称_所在地_コード_点数表; }
			set
			{
				m_医療機関名称_所在地_コード_点数表 = value;
				OnTextChanged();
			}
		}
		/// <summary>
		/// 医療機関名称等コード_所在地_コード_医療機関コード
		/// </summary>
		[項目(12, 項目Attribute.Modes.数字, 7, 項目Attribute.項目形式Types.可変)]
		public string? 医療機関名称_所在地_コード_医療機関コード
		{
			get { return m_医療機関名称_所在地_コード_医療機関コード; }
			set
			{
				m_医療機関名称_所在地_コード_医療機関コード = value;
				OnTextChanged();
			}
		}
		/// <summary>
		/// 医療機関名称等コード_所在地_名称
		/// </summary>
		[項目(13, 項目Attribute.Modes.漢字, 40, 項目Attribute.項目形式Types.可変, true)]
		public string? 医療機関名称_所在地_名称
		{
			get { return m_医療機関名称_所在地_名称; }
			set
			{
				m_医療機関名称_所在地_名称 = value;
				OnTextChanged();
			}
		}
		/// <summary>
		/// 医療機関名称等コード_所在地_所在地
		/// </summary>
		[項目(14, 項目Attribute.Modes.漢字, 80, 項目Attribute.項目形式Types.可変, true)]
		public string? 医療機関名称_所在地_所在地
		{
			get { return m_医療機関名称_所在地_所在地; }
			set
			{
				m_医療機関名称_所在地_所在地 = value;
				OnTextChanged();
			}
		}
		[項目(35, 項目Attribute.Modes.漢字, 40, 項目Attribute.項目形式Types.可変)]
		public string? 麻薬免許番号
		{
			get { return m_麻薬免許番号; }
			set
			{
				m_麻薬免許番号 = value;
				OnTextChanged();
			}
		}
		[項目(36, 項目Attribute.Modes.英数, 20, 項目Attribute.項目形式Types.可変)]
		public string? 調剤録番号等
		{
			get { return m_調剤録番号等; }
			set
			{
				m_調剤録番号等 = value;
				OnTextChanged();
			}
		}
		[項目(37, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.可変)]
		public string? 予備 { get { return null; } }
		[項目(38, 項目Attribute.Modes.数字, 30, 項目Attribute.項目形式Types.可変)]
		public string? 検索番号
		{
			get { return m_検索番号; }
			set
			{
				m_検索番号 = value;
				OnTextChanged();
			}
		}
		[項目(39, 項目Attribute.Modes.数字, 5, 項目Attribute.項目形式Types.可変)]
		public DateTime? 記録条件仕様年月情報
		{
			get { return m_記録条件仕様年月情報; }
			set
			{
				m_記録条件仕様年月情報 = value;
				OnTextChanged();
			}
		}
		[項目(40, 項目Attribute.Modes.英数または漢字, 40, 項目Attribute.項目形式Types.可変)]
		public string? 請求情報
		{
			get { return m_請求情報; }
			set
			{
				m_請求情報 = value;
				OnTextChanged();
			}
		}
		[項目(41, 項目Attribute.Modes.数字, 1, 項目Attribute.項目形式Types.可変)]
		public 一部負担金区分コード? 一部負担金区分
		{
			get { return m_一部負担金区分; }
			set
			{
				m_一部負担金区分 = value;
				OnTextChanged();
			}
		}
		[項目(42, 項目Attribute.Modes.漢字, 80, 項目Attribute.項目形式Types.可変)]
		public string? カタカナ_氏名
		{
			get { return m_カタカナ_氏名; }
			set
			{
				m_カタカナ_氏名 = value;
				OnTextChanged();
			}
		}
		#endregion

		/// <summary>
		/// ビジター
		/// </summary>
		/// <param name="visitor">ビジター</param>
		public override void Accept(IReceptRecordVisitor visitor)
		{
			// Double dispatch: the visitor's Visit overload for Cレセプト共通Record is chosen at compile
			// time from the type of this.
			visitor.Visit(this);
		}

		#region 内部クラス

		/// <summary>
		/// One doctor-name subfield of the RE record; outer is null only when built with the
		/// parameterless constructor, and then 367 notifies nobody.
		/// </summary>
		public class 保険医
		{
			private string? m_氏名;
			private readonly Iレセプト共通Record m_outer;

			[項目(1, 項目Attribute.Modes.英数または漢字, 40, 項目Attribute.項目形式Types.可変)]
			public string? 氏名
			{
				get { return m_氏名; }
				set
				{
					m_氏名 = value;
					m_outer?.OnTextChanged();
				}
			}

			public 保険医() { m_outer = null; }
			public 保険医(Iレセプト共通Record outer) { m_outer = outer; }
			/// <summary>
			/// Assigns through the 氏名 setter, so the new outer record is notified as soon as the
			/// copy is made.
			/// </summary>
			public 保険医(Iレセプト共通Record outer, 保険医 src) : this(outer) { 氏名 = src.氏名; }
		}

		/// <summary>
		/// Public fields and a public parameterless constructor let XmlSerializer read and write
		/// lists of this type through Load.
		/// </summary>
		public class C関連データ
		{
			public int レセプト番号;
			public string フリガナ;
			public string Tel;
			public string 保険者番号;
			public string 保険者名;
			public string 本人_家族;
			public string 市町村番号;
			public string 老人医番号;
			public string 乳障母傷;
			public string 公費負担者1;
			public C特定器材Map 特定器材;
			public decimal? 公費1手動割合;
			public decimal? 公費2手動割合;
			public decimal? 公費3手動割合;
			public decimal? 公費4手動割合;
			private IGrpcod m_grpcod;
			internal IGrpcod Grpcod
			{
				get
				{
					// Built on first access and cached; later changes to 公費負担者1, 保険者番号, 乳障母傷 or
					// 本人_家族 do not reach an existing Grpcod. Only the exact string "本人" maps to
					// 本人; any other value, null included, maps to 家族.
					if (m_grpcod == null)
					{
						m_grpcod = new Models.Grpcod(
							公費負担者1,
							保険者番号,
							乳障母傷,
							本人_家族 == "本人" ? ModelInterfaces.GrpcodEnums.本人家族Types.本人 : ModelInterfaces.GrpcodEnums.本人家族Types.家族);
					}
					return m_grpcod;
				}
			}

			public C関連データ() { }

			public C関連データ(I調剤報酬明細 明細)
			{
				IPersonModelBase 患者 = 明細.患者;
				// Leaves 患者 as the last reception in the list, or as 明細.患者 if the list is empty,
				// and the patient fields below are read from that object.
				foreach (var 受付 in 明細.処方せん受付List) { 患者 = 受付; }
				フリガナ = 患者.フリガナ;
				Tel = 患者.Tel;
				保険者番号 = 患者.保険者番号;
				保険者名 = 患者.保険者名;
				本人_家族 = 患者.本人_家族;
				公費負担者1 = 患者.公費負担者1;

				// Reset to empty, then overwritten by each reception that has a matching 公費, so
				// the last such reception wins; within one reception, the first 公費 with a
				// non-empty value is used.
				乳障母傷 = "";
				foreach (var 受付 in 明細.処方せん受付List)
				{
					// The burden-holders for the dispensing basic fee come from the reception's
					// 全点数計算 公的負担List; the cast assumes that object is an I受付点数計算Base.
					var 受付基本料_負担者 = 受付.Get調剤基本料_負担者(((I受付点数計算Base)受付.全点数計算).公的負担List);
					// Skips any reception with no burden-holder, leaving 乳障母傷 and 特定器材
					// as set by other receptions.
					if (受付基本料_負担者 == null || 受付基本料_負担者.FirstOrDefault() == null) { continue; }

					foreach (I公的負担 公的負担 in 受付基本料_負担者)
					{
						if (公的負担 is I公費 i公費 && !string.IsNullOrEmpty(i公費.乳_障_母_傷))
						{
							乳障母傷 = i公費.乳_障_母_傷;
							break;
						}
					}
					// Numbers the 公費 entries 1, 2, … in list order; Set公費手動割合 ignores numbers
					// above 4. Slots a reception does not reach keep their values from earlier
					// receptions.
					int i = 1;
					foreach (var 公費 in 受付基本料_負担者.OfType<I公費>())
					{
						Set公費手動割合(i, 公費.手動割合);
						i++;
					}
					// Recreated for each reception that has a burden-holder, so only the
					// injections of the last such reception remain in the map.
					特定器材 = new C特定器材Map();
					foreach (I調剤 調剤 in 受付.Get全調剤())
					{
						I処方 処方 = 調剤.処方;
						if (処方.剤形 == 剤形コード.注射)
						{
							// Only 注射 prescriptions contribute; each child 医薬品 becomes one
							// material entry keyed by its code.
							foreach (I医薬品 医薬品 in ((ICompositeModelBase<ReceptDataSetInterfaces.IRPPSTMINFORow, ReceptDataSetInterfaces.IRPPSTMPHYRow, I医薬品>)処方).Children)
							{
								C特定器材Data 関連データ特定器材 = new C特定器材Data(医薬品.Code, 医薬品.名称, 医薬品.数量単位略称);
								// The indexer replaces an entry that already has this code, so
								// repeated drugs leave one entry instead of throwing as Add would.
								特定器材[医薬品.Code] = 関連データ特定器材;
							}
						}
					}
				}
			}


			/// <summary>
			/// Maps slot numbers 1 to 4 onto the four fields; any other number returns null.
			/// </summary>
			public decimal? Get公費手動割合(int i)
			{
				switch (i)
				{
				case 1: return 公費1手動割合;
				case 2: return 公費2手動割合;
				case 3: return 公費3手動割合;
				case 4: return 公費4手動割合;
				default: return null;
				}
			}
			/// <summary>
			/// Numbers outside 1 to 4 are ignored silently, so a fifth 公費 is dropped.
			/// </summary>
			public void Set公費手動割合(int i, decimal? v)
			{
				switch (i)
				{
				case 1: 公費1手動割合 = v; break;
				case 2: 公費2手動割合 = v; break;
				case 3: 公費3手動割合 = v; break;
				case 4: 公費4手動割合 = v; break;
				default: break;
				}
			}



			public static List<C関連データ> Load(string fileName)
			{
				// FileMode.Open throws if the file does not exist; the stream is disposed once
				// deserialization returns.
				using (var file = new System.IO.FileStream(fileName, System.IO.FileMode.Open))
				{
					return Load(file);
				}
			}
			public static List<C関連データ> Load(System.IO.Stream stream)
			{
				var xml = new XmlSerializer(typeof(List<C関連データ>));
				// With DTD processing prohibited, a document containing a DTD makes the reader
				// throw. A null resolver means no external resources are fetched.
				var settings = new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Prohibit, XmlResolver = null };
				using (var reader = System.Xml.XmlReader.Create(stream, settings))
				{
					return (List<C関連データ>)xml.Deserialize(reader);
				}
			}
		}

		public class C特定器材Data
		{
			public int Code { get; set; }
			public string 名称 { get; set; }
			public string 単位 { get; set; }

			public C特定器材Data() { }
			public C特定器材Data(int code, string name, string unit)
			{
				Code = code;
				名称 = name;
				単位 = unit;
			}
		}
		/// <summary>
		/// Serialized as a bare sequence of C特定器材Data elements without keys; ReadXml rebuilds each
		/// key from the element's Code, which matches how 454 keys the entries.
		/// </summary>
		public class C特定器材Map : Dictionary<int, C特定器材Data>, IXmlSerializable
		{
			System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema()
			{
				// Returning null is the usual IXmlSerializable answer when no schema is supplied.
				return null;
			}

			void IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
			{
				var xml = new XmlSerializer(typeof(C特定器材Data));
				reader.MoveToContent();
				// Read before ReadStartElement because a self-closing wrapper such as <特定器材 /> has
				// no end element; calling ReadEndElement for it would throw.
				var isEmptyElement = reader.IsEmptyElement;
				reader.ReadStartElement(); // ラッパー
				if (!isEmptyElement)
				{
					// Each child element up to the wrapper's end tag is deserialized as one
					// C特定器材Data.
					while (reader.MoveToContent() != System.Xml.XmlNodeType.EndElement) // ラッパー
					{
						var data = (C特定器材Data)xml.Deserialize(reader);
						// Dictionary.Add throws ArgumentException if two elements carry the same
						// Code.
						Add(data.Code, data);
					}
					reader.ReadEndElement(); // ラッパー
				}
			}

			void IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
			{
				var xml = new XmlSerializer(typeof(C特定器材Data));
				// Writes only the child elements; the caller's serializer writes the wrapper
				// element around them.
				foreach (int x in Keys)
				{
					xml.Serialize(writer, this[x]);
				}
			}
		}

		#endregion
	}
}
