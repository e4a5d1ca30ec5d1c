/*
 * Describes one meter type to the framework by filling the ZALTETRA_Meter exposed by Meter. It
 * adds info items, each naming a meter command and a parse handler, then state, config, command,
 * data and journal items, and a time handler. AddTreeItem returns an index that later AddItem and
 * AddTreeItem calls pass as their parent, with -1 meaning top level. A node must therefore be
 * created before anything is placed under it. The profile config page comes from PrfSpdsItem and
 * the profile data items from ReadDataPrfSpds.
 */
using Zaltetra;
using Zaltetra.Information;
using Zaltetra.Config;
using Zaltetra.Data;
using v1;

namespace v3
{
    class Ce308Cuba : IMeter
    {
        /// <summary>
        /// Starts as a new meter, so the Create methods can add to it without any setter call.
        /// </summary>
        private ZALTETRA_Meter _meter = new ZALTETRA_Meter();

        public Ce308Cuba()
        {
        }

        /// <summary>
        /// Each Create method adds to whatever object this returns at the time, so assigning a new
        /// meter afterwards leaves earlier items on the old one.
        /// </summary>
        public virtual ZALTETRA_Meter Meter
        {
            get { return _meter; }
            set { _meter = value; }
        }

        public virtual void CreateInfoSection()
        {
            // SNUMB() feeds two items: this one keeps what GetSnumbPart picks, and the item under
            // tag 2502 keeps what GetTechPart picks.
            InfoItem iSnumb = new InfoItem(Tags.TAG_SNUMB, "SNUMB()");
            iSnumb.OnSetReadValue += InfoSnumb.GetSnumbPart;
            Meter.Info.AddInfoItem(iSnumb);

            // Items parsed by OnSetReadValueSimple use the constructor with an empty third
            // argument.
            InfoItem iVerSo = new InfoItem(Tags.TAG_VER_SO, "ID_FW()", "");             //ВЕРСИЯ ПО
            iVerSo.OnSetReadValue += InfoItem.OnSetReadValueSimple;
            Meter.Info.AddInfoItem(iVerSo);
            InfoItem iLpParam = new InfoItem(Tags.TAG_LP_PARAM, "SCSD_()", "");//ПАРАМЕТРЫ ЛГ
            iLpParam.OnSetReadValue += InfoItem.OnSetReadValueSimple;
            Meter.Info.AddInfoItem(iLpParam);

            InfoItem iSnumbTech = new InfoItem(2502, "SNUMB()");
            iSnumbTech.OnSetReadValue += InfoSnumb.GetTechPart;
            Meter.Info.AddInfoItem(iSnumbTech);
            // MODEL() is also requested by the profile config page's GetToReadParam.
            InfoItem iModelSpodesForName = new InfoItem(Tags.TAG_ADDITIONAL_INFO, "MODEL()");
            iModelSpodesForName.OnSetReadValue += InfoMODELSPODES.SetReadValue;
            Meter.Info.AddInfoItem(iModelSpodesForName);

            InfoItem iModelSpodes = new InfoItem(Tags.TAG_SUBSCRIBER_ID, "SUBSC()");
            iModelSpodes.OnSetReadValue += Info_SUBSC.SetReadValue;
            Meter.Info.AddInfoItem(iModelSpodes);

            // FWDAT() backs two items that differ only in tag and handler.
            InfoItem iFW_DATE_Cuba = new InfoItem(Tags.TAG_INTEGRATED_CONTOUR_SOFTWARE_BIRTHDAY, "FWDAT()");
            iFW_DATE_Cuba.OnSetReadValue += InfoFW_DAT_SPODES.SetReadBirthdayValue;
            Meter.Info.AddInfoItem(iFW_DATE_Cuba);

            //Дата последней перезаписи встроенного ПО
            InfoItem iFW_DATEWR_Cuba = new InfoItem(Tags.TAG_INTEGRATED_CONTOUR_SOFTWARE_WRITE, "FWDAT()");
            iFW_DATEWR_Cuba.OnSetReadValue += InfoFW_DAT_SPODES.SetReadLastWriteVPOValue;
            Meter.Info.AddInfoItem(iFW_DATEWR_Cuba);

            InfoItem iConst = new InfoItem(Tags.TAG_IDENTIFY_NUMS_SPODES_BIRTHDAY, "CONST()", "");//КОНСТАНТА
            iConst.OnSetReadValue += InfoItem.OnSetReadValueSimple;
            Meter.Info.AddInfoItem(iConst);

        }

        public virtual void CreateStateSection()
        {
            // The energy-limit item sits at top level; node 405 then collects four SPODES state
            // items.
            Meter.AddItem(StateItemEnergyLimits.GetItem(915), -1);
            int stateSPODES = Meter.AddTreeItem(405, true, -1, SectionType.STATE);
            Meter.AddItem(StateItemDlmsV1StateSPODES.GetItem(900), stateSPODES);
            Meter.AddItem(StateItemDlmsV1Tarif.GetItem(951), stateSPODES); // Состояние выбранного тарифного списка
            Meter.AddItem(StateItemDlmsV1ReleSpodes.GetItem(903), stateSPODES);
            Meter.AddItem(StateItemDlmsV1Elpl.GetItem(904), stateSPODES);
            // Parents come from stored return values, so each AddItem must follow the AddTreeItem
            // that produced its parent.
            int state1 = Meter.AddTreeItem(900, true, -1, SectionType.STATE);
            Meter.AddItem(StateItemDlmsV1EventSpds.GetItem(905), state1);
            Meter.AddItem(StateItemDlmsV1Cnt.GetItem(906), state1);
            Meter.AddItem(StateItemDlmsV1EneCuba.GetItem(907), state1);
            Meter.AddItem(StateItemDlmsV1Pur.GetItem(908), -1);
            // Two PKE state items from different classes share node 4566.
            int stateGPRS_PKE_CUBA = Meter.AddTreeItem(4566, true, -1, SectionType.STATE);
            Meter.AddItem(StateItemDlmsV1Pke.GetItem(909), stateGPRS_PKE_CUBA);
            Meter.AddItem(StateItemPkeVolta.GetItem(914), stateGPRS_PKE_CUBA);
            Meter.AddItem(StateItemDlmsV1Symon.GetItem(910), -1);
            Meter.AddItem(StateItemDlmsV1Date.GetItemSpodes(911), -1);

            // The vector and current-state items also sit at top level, with IDs 10001 and 10000.
            Meter.AddItem(StateItemDlmsV1Vect.GetItem(10001), -1);

            Meter.AddItem(CurrentStateItemSpds.GetItemSpds(10000), -1);

        }

        public virtual void CreateConfigSection()
        {
            Meter.AddItem(new CDTItem(100, 3620, true), -1);

            Meter.AddItem(new CUchetSpodesItem(157), -1);
            // The activation item and two tariff-limit items share node 2170; the second argument,
            // 0 or 1, separates the two limit items.
            int CLimZone = Meter.AddTreeItem(2170/*ID_2170*/, true, -1, SectionType.CONFIG);
            Meter.AddItem(new CActivateTarifLimitItem(171), CLimZone);
            Meter.AddItem(new CTarifLimitsItem(179, 0), CLimZone);
            Meter.AddItem(new CTarifLimitsItem(178, 1), CLimZone);
            // Group 0 makes PrfSpdsItem pass 2 and 0 as the second and last ConfigParametr
            // arguments.
            Meter.AddItem(new v1.PrfSpdsItem(124, 0), -1);
            Meter.AddItem(new v1.CEventItemCuba(5500, 125, 0), -1);//version SPODES
            // Node 894 nests under node 5182, so c1 must exist before c2 is created.
            int c1 = Meter.AddTreeItem(5182/*ID_5182*/, true, -1, SectionType.CONFIG);         //Базовые параметры
            Meter.AddItem(new v1.CControlGenSpodesItem(155), c1);
            Meter.AddItem(new v1.CLimZoneSpodesItem(137), c1);
            Meter.AddItem(new v1.CMigLimItem(141), c1);
            int c2 = Meter.AddTreeItem(894/*ID_894*/, true, c1, SectionType.CONFIG);        //Оплата по лимитам
            Meter.AddItem(new v1.CEnLimSpodesItem(144), c2);
            Meter.AddItem(new v1.CPaySpodesItem(152), c2);
            Meter.AddItem(new v1.CMinLimItem(143), c2);
            Meter.AddItem(new v1.CVoltaCtrlItem(153), c1);

            Meter.AddItem(new v1.CPKEItemSpds(127), -1);  //ПКЕ в SPODES (127)

            // Relay items take indexes 0 to 3 and captions 3101 to 3104; the relay command items
            // below reuse these captions with numbers 1 to 4.
            int c3 = Meter.AddTreeItem(3100, true, -1, SectionType.CONFIG); //Релейная защита             
            Meter.AddItem(new v1.CReleSpodesItem(131, 0, 3101), c3); //R1                    
            Meter.AddItem(new v1.CReleSpodesItem(133, 1, 3102), c3); //R2 в SPODES (133)                    
            Meter.AddItem(new v1.CReleSpodesItem(132, 2, 3103), c3); //Индикация в SPODES (132)                                        
            Meter.AddItem(new v1.CReleLoadSpodesItem(134, 3, 3104), c3); //Отключение нагрузки в SPODES (134)
            // The three communication items get port numbers 1, 2 and 3 and captions 4122, 4123
            // and 4128.
            int c4100 = Meter.AddTreeItem(4100, true, -1, SectionType.CONFIG);           //Интерфейсы (обмена информацией) и протоколы              
            {
                Meter.AddItem(new v1.CProtocolGeneralSpodesItem(135), c4100);
                Meter.AddItem(new v1.CCommSpodesItem(164, 1/*COM1*/, 4122), c4100);
                Meter.AddItem(new v1.CCommSpodesItem(165, 2/*COM2*/, 4123), c4100);
                Meter.AddItem(new v1.CCommSpodesItem(166, 3/*GPRS*/, 4128), c4100);
            }
            // Node 5471 holds the two items built for this meter's clock settings: one by
            // constructor and one by factory method.
            int c_5471 = Meter.AddTreeItem(5471, true, -1, SectionType.CONFIG);                   //Летний-зимний
            Meter.AddItem(new v1.CWINItemSpds_Cuba(147), c_5471);
            Meter.AddItem(v1.CJkiSpdsItem.CreateItemCuba(146), c_5471);
            Meter.AddItem(new v1.TechnolSpodesItem(151), -1);
        }

        public virtual void CreateCommandSection()
        {
            // Node 3100 in the command section is distinct from the config node with the same
            // number because SectionType differs. Its three subnodes take relay, second relay and
            // button items.
            int controlRele = Meter.AddTreeItem(3100, true, -1, SectionType.COMMAND);    //Управление реле прибора
            int cRele = Meter.AddTreeItem(3134/*ID_3134*/, true, controlRele, SectionType.COMMAND);           //Управление выходными реле
            int cCMDR = Meter.AddTreeItem(3136/*ID_3136*/, true, controlRele, SectionType.COMMAND);           //Управление выходными реле1
            int cReleBtn = Meter.AddTreeItem(3115/*ID_3115*/, true, controlRele, SectionType.COMMAND);           //Управление кнопкой прибора

            int controlCmnd = Meter.AddTreeItem(5100/*ID_5100*/, true, -1, SectionType.COMMAND);
            int cOther_5375 = Meter.AddTreeItem(5375, true, -1, SectionType.COMMAND);
            int cEVNC = Meter.AddTreeItem(5160/*ID_5160*/, true, -1, SectionType.COMMAND);          //Режима работы ПУ

            //Управление выходными реле(R1, R2, Индикация, НН)
            Meter.AddItem(ReleSpodesCommandItem.CreateItem(406, 3101, 1), cRele);
            Meter.AddItem(ReleSpodesCommandItem.CreateItem(407, 3102, 2), cRele);
            Meter.AddItem(ReleSpodesCommandItem.CreateItem(408, 3103, 3), cRele);
            if (true)
                Meter.AddItem(ReleSpodesCommandItem.CreateItem(409, 3104, 4), cRele);

            //Управление выходными реле1(R1, R2, Индикация, НН)
            Meter.AddItem(CMDRSpodesCommandItem.CreateItem(430, 3101, 1), cCMDR);
            // Item IDs do not follow caption order: 432 pairs with 3102 and 431 with 3103, and
            // below 419 pairs with 3102 and 418 with 3103.
            Meter.AddItem(CMDRSpodesCommandItem.CreateItem(432, 3102, 2), cCMDR);
            Meter.AddItem(CMDRSpodesCommandItem.CreateItem(431, 3103, 3), cCMDR);
            if (true)
                Meter.AddItem(CMDRSpodesCommandItem.CreateItem(433, 3104, 4), cCMDR);

            //Управление выходными кнопкой(R1, R2, Индикация, НН)
            Meter.AddItem(ReleBtnSpodesCommandItem.CreateItem(417, 3101, 1), cReleBtn);
            Meter.AddItem(ReleBtnSpodesCommandItem.CreateItem(419, 3102, 2), cReleBtn);
            Meter.AddItem(ReleBtnSpodesCommandItem.CreateItem(418, 3103, 3), cReleBtn);
            if (true)
                Meter.AddItem(ReleBtnSpodesCommandItem.CreateItem(420, 3104, 4), cReleBtn);

            // Each ELPL item takes two captions and a number, 1 or 2.
            Meter.AddItem(ELPLCommandItem.CreateItem(415, 5101, 5105, 1), controlCmnd);
            Meter.AddItem(ELPLCommandItem.CreateItem(416, 5102, 5106, 2), controlCmnd);
            // The SUBSC command item sits at top level, apart from the other command nodes.
            Meter.AddItem(SUBSCCommandItem.CreateItem(426, 5379), -1);
            if (true)
            {

                // Both prepayment items pass true as their third argument.
                Meter.AddItem(CDUSECommandItem.CreatePrepeadItem(421, 5155, true), cEVNC);//Предоплата
                Meter.AddItem(CDUSECommandItem.CreatePrepeadCancelItem(422, 5156, true), cEVNC);//Отмена   
                // The three SimpleCommandItem entries here send CMDCT with arguments 8, 20 and 4,
                // under three different parents.
                Meter.AddItem(SimpleCommandItem.CreateItem(423, 5151, "CMDCT(8)"), cEVNC);//НДЗН

                // The PRPAY item and the CMDCT(20) item share node 5375.
                Meter.AddItem(PRPAYCommandItem.CreateItem(424, 5368), cOther_5375);
                Meter.AddItem(SimpleCommandItem.CreateItem(425, 5153, "CMDCT(20)"), cOther_5375);                 //Вконец дня         
                Meter.AddItem(SimpleCommandItem.CreateItem(427, 5150, "CMDCT(4)"), -1);//Авария и вывод из строя счетчика
            }
            //Очистка данных в Паектном контроллере 
            Meter.AddItem(CNTCommandItem.CreateCnt1Item(434, 7592), -1);
            Meter.AddItem(CNTCommandItem.CreateCnt2Item(435, 7593), -1);
            // The counter-clearing and PKE-clearing items all sit at top level.
            Meter.AddItem(CNTCommandItem.CreateClearPKEItem(439), -1);
            //Закрытие реле(отключение нагрузки) через ПУ 
            Meter.AddItem(CloseDirectCommandItem.CreateItem(438, 7594, "!!!!"), -1);
            //Сброс журнала и счетчика событий
            Meter.AddItem(EVNClearCommandItem.CreateItem(440, 20073), -1);
            //Стирание ТОП ТБ
            Meter.AddItem(SimpleCommandItem.CreateItem(441, 20193, "MDTAR(0)"), -1);
        }

        public virtual void CreateDataSection()
        {
            // The quality, archive and profile reader instances each build several items.
            ReadDataQual readQualityType = new ReadDataQual();
            ReadDataPaver readPaverType = new ReadDataPaver();
            ReadDataCurrent readCurrentType = new ReadDataCurrent();
            ReadDataArhiv readArchiveType;
            ReadDataMax readMaxType;
            ReadDataPrfSpds readPrfSpodesType;

            readPaverType = new ReadDataPaver();
            readArchiveType = new ReadDataArhiv();
            readMaxType = new ReadDataMax();
            readPrfSpodesType = new ReadDataPrfSpds();

            // These return values are not stored; the items below give their parents as the
            // literal numbers 0, 1 and 2.
            Meter.AddTreeItem(1310, true, -1, SectionType.DATA);
            Meter.AddTreeItem(1311, true, -1, SectionType.DATA);
            Meter.AddTreeItem(1312, true, -1, SectionType.DATA);

            //Показания Энергий в CE308
            Meter.AddItem(readQualityType.CreateItemCe308Spds(16), 2);
            // Both energy readings go under parent 2.
            Meter.AddItem(readPaverType.CreateSpodesItem(17), 2);
            //Данные ТБ и ВЕКТОРОВ с тригерами
            Meter.AddItem(readCurrentType.CreateItemCuba(8, 1307), 0);
            // The six archive items cover each pairing of third argument 4 or 5 with fourth
            // argument 3, 4 or 5, and all pass true.
            Meter.AddItem(readArchiveType.CreateItemCuba(9, 1301, 4, 3, true), 0);
            Meter.AddItem(readArchiveType.CreateItemCuba(11, 1300, 4, 4, true), 0);
            Meter.AddItem(readArchiveType.CreateItemCuba(13, 1304, 4, 5, true), 0);

            Meter.AddItem(readArchiveType.CreateItemCuba(10, 1303, 5, 3, true), 0);
            Meter.AddItem(readArchiveType.CreateItemCuba(12, 1302, 5, 4, true), 0);
            Meter.AddItem(readArchiveType.CreateItemCuba(14, 1305, 5, 5, true), 0);

            //Профили каналов
            Meter.AddItem(readPrfSpodesType.CreateItem(18, 7910, true), 1);
            // Both profile items come from one ReadDataPrfSpds instance, each call setting its
            // spodes field to true. They also share ReadTaver's static period and channel
            // settings.
            Meter.AddItem(readPrfSpodesType.CreateItemProfil25(19, 7920, true), 1);//Spodes
            //Макс мощности в CE308
            Meter.AddItem(readMaxType.CreateItemSPODES(15, 1306), 0);
            //Показания Энергий качества
            Meter.AddItem(readQualityType.CreateQualityItem(30), 2);
        }

        /// <summary>
        /// Adds nothing, so the function section stays empty.
        /// </summary>
        public virtual void CreateFuncSection()
        {
        }

        public virtual void CreateTimeSection()
        {
            // The new TimeDLMSv1 replaces any time handler Meter already held.
            Meter.Time = new TimeDLMSv1();
        }

        public virtual void CreateJournalSection()
        {
            // Four journal roots are made first; nodes 5704 and 5705 are later nested under
            // jQualityEv.
            int jControl = Meter.AddTreeItem(4908 /*ID_4908*/, true, -1, SectionType.JOURNAL);           //Журналы контрлоя СПОДЭС
            int jTime = Meter.AddTreeItem(4902, true, -1, SectionType.JOURNAL);             //Журналы контрлоя времени
            int jReleControl = Meter.AddTreeItem(4905 /*ID_4905*/, true, -1, SectionType.JOURNAL);           //Журналы реле
            int jQualityEv = Meter.AddTreeItem(5706, true, -1, SectionType.JOURNAL);        //Журналы событий качества электроэнергии

            Meter.AddItem(JJournalsDlmsV1.CreateJournalKONTROL_W_Spds(501/*ID_JJOUR_501*/), jControl);
            Meter.AddItem(JJournalsDlmsV1.CreateJournalKONTROL_STAT(503), jControl);
            Meter.AddItem(JJournalsDlmsV1.CreateJournalSwGrpCfg(521), jControl);
            Meter.AddItem(JJournalsDlmsV1.CreateJournalWriteTime(504/*ID_JJOUR_504*/), jTime);
            Meter.AddItem(JJournalsDlmsV1.CreateJournalTimeSync(505/*ID_JJOUR_505*/), jTime);
            Meter.AddItem(JJournalsDlmsV1.CreateJournalWriteRele(507/*ID_JJOUR_507*/), jReleControl);
            Meter.AddItem(JJournalsDlmsV1.CreateJournalReleState(508/*ID_JJOUR_508*/), jReleControl);
            // This journal goes directly under jQualityEv; the numbered quality journals sit one
            // level deeper.
            Meter.AddItem(JJournalsDlmsV1.CreateJournalTimeQualWRBufSpds(510/*ID_JJOUR_510*/), jQualityEv);
            //Журналы событий качества электроэнергии 
            int j2 = Meter.AddTreeItem(5704, true, jQualityEv, SectionType.JOURNAL);
            {
                // The four supply-quality journals take IDs 531 to 534 under node 5704.
                Meter.AddItem(JJournalsDlmsV1.CreateJournalQual_QualitySupply(531), j2);
                Meter.AddItem(JJournalsDlmsV1.CreateJournalQual_UnderVoltaQ(532), j2);
                Meter.AddItem(JJournalsDlmsV1.CreateJournalQual_OverVoltaQ(533), j2);
                Meter.AddItem(JJournalsDlmsV1.CreateJournalQual_BreakVoltaQ(534), j2);
            }
            // The remaining general journals, from 513 to 525, sit at top level.
            Meter.AddItem(JJournalsDlmsV1.CreateJournalWriteSpodes(513), -1);
            Meter.AddItem(JJournalsDlmsV1.CreateJournalSwGrpTar(520), -1);
            Meter.AddItem(JJournalsDlmsV1.CreateJournalClearRetro(517), -1);
            Meter.AddItem(JJournalsDlmsV1.CreateJournalSelfTest(516), -1);
            Meter.AddItem(JJournalsDlmsV1.CreateJournalStatBattery(518), -1);
            Meter.AddItem(JJournalsDlmsV1.CreateJournalExistMagnet(519), -1);
            Meter.AddItem(JJournalsDlmsV1.CreateJournalElPl(512), -1);
            Meter.AddItem(JJournalsDlmsV1.CreateJournalPSW(522), -1);
            Meter.AddItem(JournalCashSpodes.GetJournal(525), -1);
            // Node 5705 is created only after the top-level journals; its parent is jQualityEv,
            // not the root.
            int j4 = Meter.AddTreeItem(5705, true, jQualityEv, SectionType.JOURNAL);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalDiffU_308(526), j4);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalUpU(527), j4);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalBreakU(528), j4);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalMonthsViolationTime(529), j4);
            Meter.AddItem(JournalsQualityNewGost.CreateJournalMonthsViolationCount(530), j4);
        }
    }
}
