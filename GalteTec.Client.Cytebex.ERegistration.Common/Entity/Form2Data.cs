/*
 * Holds one filled copy of a PDF training record as a flat set of auto-properties, each tagged
 * with a FormPDFControls attribute that lists the form field names it belongs to. The class has no
 * methods and no logic of its own: nothing here checks, converts or links values, and any property
 * left unset stays null. Whatever fills the form has to read the attribute off each property to
 * find where the value goes, so the quoted strings are the real contract with the form. The using
 * directive brings that attribute type in from the Helper namespace, and the class inherits from
 * EntityBase. Regions group the properties by form section and have no effect on mapping.
 */
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Entity
{
    /// <summary>
    /// One patient's training record, flattened into one property per PDF form field so that each
    /// value lands in the fields named by its FormPDFControls attribute. Every field is a string
    /// except the signature, so whatever value a field expects, such as a check box export value,
    /// has to be set as text by the caller. The care topics repeat in four groups with the suffixes
    /// D, T, TO and NA, which the record describes as demonstrated, taught, observed and not
    /// applicable. Renaming a property here does not change which field it fills; editing a field
    /// name in an attribute does, and that name must match the form exactly.
    /// </summary>
    public class Form2Data:EntityBase
    {
        #region Personal details

        /// <summary>
        /// The one value is written into three fields, so the name appears in three places on the
        /// form. Adding or removing a field name here changes every copy without touching other
        /// code.
        /// </summary>
        [FormPDFControls(new string[] { "txtPatName", "txtPatName1", "txtPatName2" })]
        public string PateintName { get; set; }
        /// <summary>
        /// Same three-way fan-out as the patient name; the field names follow the pattern of the
        /// base name, then the base name with 1 and 2 appended.
        /// </summary>
        [FormPDFControls(new string[] { "txtDOB", "txtDOB1", "txtDOB2" })]
        public string DateofBirth { get; set; }
        /// <summary>
        /// Also written to three fields; keep this list in step with the name and date of birth
        /// lists if the form's repeated header changes.
        /// </summary>
        [FormPDFControls(new string[] { "txtNHS", "txtNHS1", "txtNHS2" })]
        public string NHSnumber { get; set; }
        /// <summary>
        /// This field name starts with rdo rather than txt, so the string stored here has to be one
        /// of that field's own option values for a selection to show.
        /// </summary>
        [FormPDFControls(new string[] { "rdoGender" })]
        public string Gender { get; set; }
        /// <summary>
        /// The address is a single string bound to one field, unlike the header values above that
        /// fan out to three. Nothing here splits or joins address parts, so any line breaks or
        /// separators have to be inside the string already.
        /// </summary>
        [FormPDFControls(new string[] { "txtAddress" })]
        public string PatientAddress { get; set; }
        /// <summary>
        /// No format rule is kept for the postcode. A value with or without an inner space is
        /// stored exactly as it is set, and an unset postcode stays null because the class has no
        /// default.
        /// </summary>
        [FormPDFControls(new string[] { "txtPostcode" })]
        public string PostCode { get; set; }
        /// <summary>
        /// Held as a string, so a leading zero and any spacing in a phone number stay as given.
        /// Turning it into a number anywhere on the way in would drop a leading zero, for example a
        /// number beginning with 0 would lose that digit.
        /// </summary>
        [FormPDFControls(new string[] { "txtMobile" })]
        public string Mobile { get; set; }
        /// <summary>
        /// The field name spells Com with one m while the property uses Comm. Only the quoted field
        /// name has to match the form, so a rename of the property is harmless but an edit to the
        /// string is not.
        /// </summary>
        [FormPDFControls(new string[] { "txtComDifficulties" })]
        public string CommDifficulties { get; set; }

        #endregion

        #region Schedule d admission

        /// <summary>
        /// Referral date and time are two separate strings with no shared type. Nothing here checks
        /// that they belong together or follow any format, and each one is bound to its own field.
        /// </summary>
        [FormPDFControls(new string[] { "txtReferralDate" })]
        public string DateReferral { get; set; }
        /// <summary>
        /// The field name puts Referral before Time while the property puts Time first. When
        /// renaming the property, leave the quoted name alone; that string is what has to agree
        /// with the form.
        /// </summary>
        [FormPDFControls(new string[] { "txtReferralTime" })]
        public string TimeReferral { get; set; }
        /// <summary>
        /// Visit date follows the same naming as the referral date: the property reverses the word
        /// order of its field txtVisitDate.
        /// </summary>
        [FormPDFControls(new string[] { "txtVisitDate" })]
        public string DateVisit { get; set; }
        /// <summary>
        /// As with the referral, the visit time is kept apart from its date. A caller that holds
        /// one combined date and time must split it into these two strings itself before setting
        /// them.
        /// </summary>
        [FormPDFControls(new string[] { "txtVisitTime" })]
        public string TimeVisit { get; set; }
        /// <summary>
        /// Visit length has no unit and no numeric type, so 90 and 1.5 hours are both accepted
        /// exactly as typed. Any unit has to be written into the text or be implied by the form
        /// around the field.
        /// </summary>
        [FormPDFControls(new string[] { "txtVisitLength" })]
        public string VisitLength { get; set; }
        /// <summary>
        /// Property and field names differ here, TrainLoc against txtTrainingLoc. In this block the
        /// short property name does not predict the field name, so always read the attribute rather
        /// than guessing from the property.
        /// </summary>
        [FormPDFControls(new string[] { "txtTrainingLoc" })]
        public string TrainLoc { get; set; }
        /// <summary>
        /// A count held as text. A caller with a number must turn it into a string first, for
        /// example 3 becomes "3", and nothing checks that it is a whole number or that it agrees
        /// with the names given below.
        /// </summary>
        [FormPDFControls(new string[] { "txtNumTrainees" })]
        public string TraineeNum { get; set; }
        /// <summary>
        /// One string for the trainee name. When more than one trainee is counted above, their
        /// names have to be joined into this single value by the caller, since there is no second
        /// name field.
        /// </summary>
        [FormPDFControls(new string[] { "txtTraineeName" })]
        public string TraineeName { get; set; }

        #endregion

        #region person blogging observation

        /// <summary>
        /// Lot number is a text field at the head of a region made up mostly of chk and rdo fields.
        /// The only other text field in this region is FreeGoText, which goes with the FreeGo
        /// choice.
        /// </summary>
        [FormPDFControls(new string[] { "txtLotNum" })]
        public string LotNum { get; set; }
        /// <summary>
        /// The chk fields in this block each take a single on or off value. Who took part is
        /// recorded as separate flags, not as one choice, so more than one can be set at once.
        /// </summary>
        [FormPDFControls(new string[] { "chkPatient" })]
        public string Patient { get; set; }
        /// <summary>
        /// Carer and MoreCarer are bound to two different fields. Setting MoreCarer does not set
        /// Carer, so a caller that wants both marked has to fill both properties.
        /// </summary>
        [FormPDFControls(new string[] { "chkCarer" })]
        public string Carer { get; set; }
        /// <summary>
        /// The More part of this name is only text in the name. It links MoreCarer to nothing else
        /// in this class, and its field chkMoreCarer is filled only from this property.
        /// </summary>
        [FormPDFControls(new string[] { "chkMoreCarer" })]
        public string MoreCarer { get; set; }
        /// <summary>
        /// HCP follows the same naming as Carer: its field name is chk followed by the property
        /// name, so chkHCP here.
        /// </summary>
        [FormPDFControls(new string[] { "chkHCP" })]
        public string HCP { get; set; }
        /// <summary>
        /// MoreHCP stands apart from HCP in the same way MoreCarer stands apart from Carer; neither
        /// flag sets or clears the other.
        /// </summary>
        [FormPDFControls(new string[] { "chkMoreHCP" })]
        public string MoreHCP { get; set; }

        /// <summary>
        /// A choice field paired with the free text below it. The string must match one of the
        /// field's option values, and the text is kept in a separate property.
        /// </summary>
        [FormPDFControls(new string[] { "rdoFreeGo" })]
        public string FreeGo { get; set; }
        /// <summary>
        /// Free text that goes with the FreeGo choice above. Nothing in this class links the two,
        /// so either can be filled without the other.
        /// </summary>
        [FormPDFControls(new string[] { "txtFreeGoPump" })]
        public string FreeGoText { get; set; }


        /// <summary>
        /// Giving set, flexitainers and adaptors are chk fields, each set on its own. They sit next
        /// to Dripstand and Backpack, which are rdo fields taking option values, so the kinds of
        /// value for these two groups must not be swapped.
        /// </summary>
        [FormPDFControls(new string[] { "chkGivingSet" })]
        public string GivingSet { get; set; }
        /// <summary>
        /// Flexitainers follows the same pattern as GivingSet: one string bound to chkFlexitainers,
        /// with no link to its neighbours.
        /// </summary>
        [FormPDFControls(new string[] { "chkFlexitainers" })]
        public string Flexitainers { get; set; }
        /// <summary>
        /// Adaptors is the last chk field in this equipment group before the two rdo fields that
        /// follow it.
        /// </summary>
        [FormPDFControls(new string[] { "chkAdaptors" })]
        public string Adaptors { get; set; }
        /// <summary>
        /// A choice field (rdo prefix) among check box fields; the value must be one of its option
        /// values, not an on or off mark.
        /// </summary>
        [FormPDFControls(new string[] { "rdoDripstand" })]
        public string Dripstand { get; set; }
        /// <summary>
        /// A choice field like Dripstand, so the same option value rule applies.
        /// </summary>
        [FormPDFControls(new string[] { "rdoBackpack" })]
        public string Backpack { get; set; }

        /// <summary>
        /// First of the four-column topics. Each topic has one property per column, D, T, TO and
        /// NA, and each maps to its own field. Nothing here stops a topic from having more than one
        /// column set, such as both taught and not applicable.
        /// </summary>
        [FormPDFControls(new string[] { "chkHygieneD" })]
        public string HygieneD { get; set; }
        /// <summary>
        /// T column of the hygiene topic. The four Hygiene properties differ only in their suffix,
        /// and each attribute must carry the field with the same suffix, or a mark would show in
        /// the wrong column.
        /// </summary>
        [FormPDFControls(new string[] { "chkHygieneT" })]
        public string HygieneT { get; set; }
        /// <summary>
        /// The T field chkHygieneT is a prefix of this TO field chkHygieneTO. Each attribute holds
        /// the full name as one string, so the two stay apart only as long as the names are copied
        /// whole.
        /// </summary>
        [FormPDFControls(new string[] { "chkHygieneTO" })]
        public string HygieneTO { get; set; }
        /// <summary>
        /// NA column for hygiene. With D, T and TO above, it completes the four fields this topic
        /// owns.
        /// </summary>
        [FormPDFControls(new string[] { "chkHygieneNA" })]
        public string HygieneNA { get; set; }

        /// <summary>
        /// Storing feed uses the same four-column layout as hygiene. Here too the field name is chk
        /// followed by the property name, for example StoreFeedTO is bound to chkStoreFeedTO.
        /// </summary>
        [FormPDFControls(new string[] { "chkStoreFeedD" })]
        public string StoreFeedD { get; set; }
        [FormPDFControls(new string[] { "chkStoreFeedT" })]
        public string StoreFeedT { get; set; }
        /// <summary>
        /// StoreFeedTO and StoreFeedNA below are separate strings, so a caller marking a topic as
        /// observed does not clear its not applicable value; each has to be set on purpose.
        /// </summary>
        [FormPDFControls(new string[] { "chkStoreFeedTO" })]
        public string StoreFeedTO { get; set; }
        [FormPDFControls(new string[] { "chkStoreFeedNA" })]
        public string StoreFeedNA { get; set; }

        /// <summary>
        /// Feed set topic, four properties in D, T, TO, NA order. Nothing generates properties or
        /// names, so adding a column for one topic would need both a new property and a new field
        /// string written by hand.
        /// </summary>
        [FormPDFControls(new string[] { "chkFeedSetD" })]
        public string FeedSetD { get; set; }
        [FormPDFControls(new string[] { "chkFeedSetT" })]
        public string FeedSetT { get; set; }
        /// <summary>
        /// FeedSetTO follows the TO pattern of the other topics here; its field name ends with the
        /// same two letters as the property.
        /// </summary>
        [FormPDFControls(new string[] { "chkFeedSetTO" })]
        public string FeedSetTO { get; set; }
        [FormPDFControls(new string[] { "chkFeedSetNA" })]
        public string FeedSetNA { get; set; }

        /// <summary>
        /// Charge pump topic in the same four-field layout; each column is a separate string bound
        /// to its own chk field.
        /// </summary>
        [FormPDFControls(new string[] { "chkChargePumpD" })]
        public string ChargePumpD { get; set; }
        [FormPDFControls(new string[] { "chkChargePumpT" })]
        public string ChargePumpT { get; set; }
        /// <summary>
        /// ChargePumpTO and ChargePumpT differ only in the final O, both in the property names and
        /// in the field names.
        /// </summary>
        [FormPDFControls(new string[] { "chkChargePumpTO" })]
        public string ChargePumpTO { get; set; }
        [FormPDFControls(new string[] { "chkChargePumpNA" })]
        public string ChargePumpNA { get; set; }

        /// <summary>
        /// AttachPump is a different topic from AttachSet and AttachPatient further down. All three
        /// begin with Attach, so check the full field name when editing any of them.
        /// </summary>
        [FormPDFControls(new string[] { "chkAttachPumpD" })]
        public string AttachPumpD { get; set; }
        [FormPDFControls(new string[] { "chkAttachPumpT" })]
        public string AttachPumpT { get; set; }
        [FormPDFControls(new string[] { "chkAttachPumpTO" })]
        public string AttachPumpTO { get; set; }
        [FormPDFControls(new string[] { "chkAttachPumpNA" })]
        public string AttachPumpNA { get; set; }

        /// <summary>
        /// PatientPosition closes the run of topics that keep their four columns side by side. Its
        /// field chkPatientPositionD is not the same as chkPositionD in the tube sections, which
        /// lacks the Patient part.
        /// </summary>
        [FormPDFControls(new string[] { "chkPatientPositionD" })]
        public string PatientPositionD { get; set; }
        [FormPDFControls(new string[] { "chkPatientPositionT" })]
        public string PatientPositionT { get; set; }
        [FormPDFControls(new string[] { "chkPatientPositionTO" })]
        public string PatientPositionTO { get; set; }
        [FormPDFControls(new string[] { "chkPatientPositionNA" })]
        public string PatientPositionNA { get; set; }

        /// <summary>
        /// From here the feed steps are listed column by column: all D values first, then T, TO and
        /// NA. Property order has no effect on which field is filled, since only the attribute
        /// names count.
        /// </summary>
        [FormPDFControls(new string[] { "chkShakingFeedD" })]
        public string ShakingFeedD { get; set; }
        /// <summary>
        /// Decanting is the second of seven feed step topics in this D group: ShakingFeed,
        /// Decanting, MixingFeed, Priming, ConnectFeed, AttachSet and AttachPatient. The T, TO and
        /// NA groups below list the same seven in the same order.
        /// </summary>
        [FormPDFControls(new string[] { "chkDecantingD" })]
        public string DecantingD { get; set; }
        [FormPDFControls(new string[] { "chkMixingFeedD" })]
        public string MixingFeedD { get; set; }
        /// <summary>
        /// PrimingD has its T, TO and NA partners at the same position in each of the next three
        /// groups, since every group holds the same seven topics.
        /// </summary>
        [FormPDFControls(new string[] { "chkPrimingD" })]
        public string PrimingD { get; set; }
        [FormPDFControls(new string[] { "chkConnectFeedD" })]
        public string ConnectFeedD { get; set; }
        /// <summary>
        /// AttachSetD and AttachPatientD share the Attach prefix. Their field names differ only
        /// after that prefix, so a slip in the quoted string would move the mark to the other
        /// topic.
        /// </summary>
        [FormPDFControls(new string[] { "chkAttachSetD" })]
        public string AttachSetD { get; set; }
        /// <summary>
        /// AttachPatientD ends the D group. Its field chkAttachPatientD is a different field from
        /// chkPatient in the equipment block above, which marks who took part.
        /// </summary>
        [FormPDFControls(new string[] { "chkAttachPatientD" })]
        public string AttachPatientD { get; set; }

        /// <summary>
        /// Start of the T group for the seven feed steps, in the same order as the D group.
        /// </summary>
        [FormPDFControls(new string[] { "chkShakingFeedT" })]
        public string ShakingFeedT { get; set; }
        [FormPDFControls(new string[] { "chkDecantingT" })]
        public string DecantingT { get; set; }
        [FormPDFControls(new string[] { "chkMixingFeedT" })]
        public string MixingFeedT { get; set; }
        /// <summary>
        /// PrimingT sits fourth in this group, as PrimingD does in the D group.
        /// </summary>
        [FormPDFControls(new string[] { "chkPrimingT" })]
        public string PrimingT { get; set; }
        /// <summary>
        /// ConnectFeedT belongs to the feed steps. FeedSet above and FeedFlush in the placement
        /// section are separate topics with their own fields, even though all three contain Feed.
        /// </summary>
        [FormPDFControls(new string[] { "chkConnectFeedT" })]
        public string ConnectFeedT { get; set; }
        [FormPDFControls(new string[] { "chkAttachSetT" })]
        public string AttachSetT { get; set; }
        [FormPDFControls(new string[] { "chkAttachPatientT" })]
        public string AttachPatientT { get; set; }

        /// <summary>
        /// TO group of the feed steps. Each property name ends in TO and so does its field name,
        /// for example ShakingFeedTO is bound to chkShakingFeedTO.
        /// </summary>
        [FormPDFControls(new string[] { "chkShakingFeedTO" })]
        public string ShakingFeedTO { get; set; }
        [FormPDFControls(new string[] { "chkDecantingTO" })]
        public string DecantingTO { get; set; }
        [FormPDFControls(new string[] { "chkMixingFeedTO" })]
        public string MixingFeedTO { get; set; }
        [FormPDFControls(new string[] { "chkPrimingTO" })]
        public string PrimingTO { get; set; }
        /// <summary>
        /// ConnectFeedTO is fifth of the seven, matching the position of ConnectFeedD and
        /// ConnectFeedT.
        /// </summary>
        [FormPDFControls(new string[] { "chkConnectFeedTO" })]
        public string ConnectFeedTO { get; set; }
        [FormPDFControls(new string[] { "chkAttachSetTO" })]
        public string AttachSetTO { get; set; }
        [FormPDFControls(new string[] { "chkAttachPatientTO" })]
        public string AttachPatientTO { get; set; }

        /// <summary>
        /// NA group, the last of four for the feed steps, which gives seven topics times four
        /// columns, 28 properties for this block.
        /// </summary>
        [FormPDFControls(new string[] { "chkShakingFeedNA" })]
        public string ShakingFeedNA { get; set; }
        [FormPDFControls(new string[] { "chkDecantingNA" })]
        public string DecantingNA { get; set; }
        [FormPDFControls(new string[] { "chkMixingFeedNA" })]
        public string MixingFeedNA { get; set; }
        [FormPDFControls(new string[] { "chkPrimingNA" })]
        public string PrimingNA { get; set; }
        [FormPDFControls(new string[] { "chkConnectFeedNA" })]
        public string ConnectFeedNA { get; set; }
        [FormPDFControls(new string[] { "chkAttachSetNA" })]
        public string AttachSetNA { get; set; }
        /// <summary>
        /// AttachPatientNA ends the feed step block. The pump handling block that follows groups by
        /// column in the same way.
        /// </summary>
        [FormPDFControls(new string[] { "chkAttachPatientNA" })]
        public string AttachPatientNA { get; set; }

        /// <summary>
        /// Pump handling topics, again grouped by column. The D and T groups each list ten topics,
        /// but Ambulatory's TO property is declared later, among the NA properties.
        /// </summary>
        [FormPDFControls(new string[] { "chkFeedRateD" })]
        public string FeedRateD { get; set; }
        /// <summary>
        /// FeedDose is a separate topic from FeedRate just above; each is a D column flag bound to
        /// its own field.
        /// </summary>
        [FormPDFControls(new string[] { "chkFeedDoseD" })]
        public string FeedDoseD { get; set; }
        [FormPDFControls(new string[] { "chkRunHoldD" })]
        public string RunHoldD { get; set; }
        [FormPDFControls(new string[] { "chkEmptyBottleD" })]
        public string EmptyBottleD { get; set; }
        /// <summary>
        /// ManageOcclusionD, like the other pump topics here, has T, TO and NA partners in the
        /// groups that follow.
        /// </summary>
        [FormPDFControls(new string[] { "chkManageOcclusionD" })]
        public string ManageOcclusionD { get; set; }
        [FormPDFControls(new string[] { "chkClearingVolumeD" })]
        public string ClearingVolumeD { get; set; }
        [FormPDFControls(new string[] { "chkLowBatteryD" })]
        public string LowBatteryD { get; set; }
        /// <summary>
        /// LOCD splits into the topic LOC and the column D, and the field chkLOCD uses the same
        /// split. LOCT, LOCTO and LOCNA below follow it.
        /// </summary>
        [FormPDFControls(new string[] { "chkLOCD" })]
        public string LOCD { get; set; }
        /// <summary>
        /// AmbulatoryD sits between LOCD and AlarmD; the T group keeps the same neighbours.
        /// </summary>
        [FormPDFControls(new string[] { "chkAmbulatoryD" })]
        public string AmbulatoryD { get; set; }
        [FormPDFControls(new string[] { "chkAlarmD" })]
        public string AlarmD { get; set; }

        /// <summary>
        /// T group for pump handling, in the D group's order from FeedRate to Alarm.
        /// </summary>
        [FormPDFControls(new string[] { "chkFeedRateT" })]
        public string FeedRateT { get; set; }
        [FormPDFControls(new string[] { "chkFeedDoseT" })]
        public string FeedDoseT { get; set; }
        [FormPDFControls(new string[] { "chkRunHoldT" })]
        public string RunHoldT { get; set; }
        [FormPDFControls(new string[] { "chkEmptyBottleT" })]
        public string EmptyBottleT { get; set; }
        [FormPDFControls(new string[] { "chkManageOcclusionT" })]
        public string ManageOcclusionT { get; set; }
        /// <summary>
        /// ClearingVolumeT follows the same naming rule: topic, then column, then the field name
        /// with chk in front.
        /// </summary>
        [FormPDFControls(new string[] { "chkClearingVolumeT" })]
        public string ClearingVolumeT { get; set; }
        [FormPDFControls(new string[] { "chkLowBatteryT" })]
        public string LowBatteryT { get; set; }
        /// <summary>
        /// The field chkLOCT is one letter short of chkLOCTO further down. Both names are written
        /// in full in their attributes, so the two stay distinct.
        /// </summary>
        [FormPDFControls(new string[] { "chkLOCT" })]
        public string LOCT { get; set; }
        [FormPDFControls(new string[] { "chkAmbulatoryT" })]
        public string AmbulatoryT { get; set; }
        [FormPDFControls(new string[] { "chkAlarmT" })]
        public string AlarmT { get; set; }

        /// <summary>
        /// TO group for pump handling. FeedRateTO here is bound to chkFeedRateTO, the same
        /// topic-then-column naming as the D and T groups.
        /// </summary>
        [FormPDFControls(new string[] { "chkFeedRateTO" })]
        public string FeedRateTO { get; set; }
        [FormPDFControls(new string[] { "chkFeedDoseTO" })]
        public string FeedDoseTO { get; set; }
        [FormPDFControls(new string[] { "chkRunHoldTO" })]
        public string RunHoldTO { get; set; }
        [FormPDFControls(new string[] { "chkEmptyBottleTO" })]
        public string EmptyBottleTO { get; set; }
        [FormPDFControls(new string[] { "chkManageOcclusionTO" })]
        public string ManageOcclusionTO { get; set; }
        [FormPDFControls(new string[] { "chkClearingVolumeTO" })]
        public string ClearingVolumeTO { get; set; }
        [FormPDFControls(new string[] { "chkLowBatteryTO" })]
        public string LowBatteryTO { get; set; }
        /// <summary>
        /// LOCTO ends in TO for the column, leaving LOC as the topic, the same split used by LOCD,
        /// LOCT and LOCNA.
        /// </summary>
        [FormPDFControls(new string[] { "chkLOCTO" })]
        public string LOCTO { get; set; }
        [FormPDFControls(new string[] { "chkAlarmTO" })]
        public string AlarmTO { get; set; }

        /// <summary>
        /// NA group for pump handling, in the same order as the D and T groups up to LOCNA.
        /// </summary>
        [FormPDFControls(new string[] { "chkFeedRateNA" })]
        public string FeedRateNA { get; set; }
        [FormPDFControls(new string[] { "chkFeedDoseNA" })]
        public string FeedDoseNA { get; set; }
        [FormPDFControls(new string[] { "chkRunHoldNA" })]
        public string RunHoldNA { get; set; }
        [FormPDFControls(new string[] { "chkEmptyBottleNA" })]
        public string EmptyBottleNA { get; set; }
        [FormPDFControls(new string[] { "chkManageOcclusionNA" })]
        public string ManageOcclusionNA { get; set; }
        [FormPDFControls(new string[] { "chkClearingVolumeNA" })]
        public string ClearingVolumeNA { get; set; }
        [FormPDFControls(new string[] { "chkLowBatteryNA" })]
        public string LowBatteryNA { get; set; }
        [FormPDFControls(new string[] { "chkLOCNA" })]
        public string LOCNA { get; set; }
        /// <summary>
        /// Declared among the NA properties but mapped to the TO field for Ambulatory. Only the
        /// attribute decides where the value goes, so its position in the list does not matter.
        /// </summary>
        [FormPDFControls(new string[] { "chkAmbulatoryTO" })]
        public string AmbulatoryTO { get; set; }
        /// <summary>
        /// AmbulatoryNA follows the TO property declared just above. With AmbulatoryD and
        /// AmbulatoryT it gives the Ambulatory topic its four fields.
        /// </summary>
        [FormPDFControls(new string[] { "chkAmbulatoryNA" })]
        public string AmbulatoryNA { get; set; }
        /// <summary>
        /// AlarmNA closes the pump handling block. Alarm has all four columns, like the other pump
        /// topics, for 40 properties in this block.
        /// </summary>
        [FormPDFControls(new string[] { "chkAlarmNA" })]
        public string AlarmNA { get; set; }

        /// <summary>
        /// Clean pump returns to one topic at a time, each followed by its four columns. This
        /// layout runs through the rest of the region, down to the Familiarity topic.
        /// </summary>
        [FormPDFControls(new string[] { "chkCleanPumpD" })]
        public string CleanPumpD { get; set; }
        [FormPDFControls(new string[] { "chkCleanPumpT" })]
        public string CleanPumpT { get; set; }
        [FormPDFControls(new string[] { "chkCleanPumpTO" })]
        public string CleanPumpTO { get; set; }
        [FormPDFControls(new string[] { "chkCleanPumpNA" })]
        public string CleanPumpNA { get; set; }

        /// <summary>
        /// Service pump topic, four columns with their own chk fields.
        /// </summary>
        [FormPDFControls(new string[] { "chkServicePumpD" })]
        public string ServicePumpD { get; set; }
        [FormPDFControls(new string[] { "chkServicePumpT" })]
        public string ServicePumpT { get; set; }
        [FormPDFControls(new string[] { "chkServicePumpTO" })]
        public string ServicePumpTO { get; set; }
        [FormPDFControls(new string[] { "chkServicePumpNA" })]
        public string ServicePumpNA { get; set; }

        /// <summary>
        /// Helpline topic in the same layout; the field names are chkHelpline followed by the
        /// column suffix.
        /// </summary>
        [FormPDFControls(new string[] { "chkHelplineD" })]
        public string HelplineD { get; set; }
        [FormPDFControls(new string[] { "chkHelplineT" })]
        public string HelplineT { get; set; }
        [FormPDFControls(new string[] { "chkHelplineTO" })]
        public string HelplineTO { get; set; }
        [FormPDFControls(new string[] { "chkHelplineNA" })]
        public string HelplineNA { get; set; }

        /// <summary>
        /// ReturnPump is a separate topic from ServicePump and CleanPump; each of the three has its
        /// own set of four fields.
        /// </summary>
        [FormPDFControls(new string[] { "chkReturnPumpD" })]
        public string ReturnPumpD { get; set; }
        [FormPDFControls(new string[] { "chkReturnPumpT" })]
        public string ReturnPumpT { get; set; }
        [FormPDFControls(new string[] { "chkReturnPumpTO" })]
        public string ReturnPumpTO { get; set; }
        [FormPDFControls(new string[] { "chkReturnPumpNA" })]
        public string ReturnPumpNA { get; set; }

        /// <summary>
        /// Bolus topic, four columns bound to chkBolusD through chkBolusNA.
        /// </summary>
        [FormPDFControls(new string[] { "chkBolusD" })]
        public string BolusD { get; set; }
        [FormPDFControls(new string[] { "chkBolusT" })]
        public string BolusT { get; set; }
        [FormPDFControls(new string[] { "chkBolusTO" })]
        public string BolusTO { get; set; }
        [FormPDFControls(new string[] { "chkBolusNA" })]
        public string BolusNA { get; set; }

        /// <summary>
        /// Medicine here is a topic of its own, separate from BeforeMedication in the placement
        /// section further down.
        /// </summary>
        [FormPDFControls(new string[] { "chkMedicineD" })]
        public string MedicineD { get; set; }
        [FormPDFControls(new string[] { "chkMedicineT" })]
        public string MedicineT { get; set; }
        [FormPDFControls(new string[] { "chkMedicineTO" })]
        public string MedicineTO { get; set; }
        [FormPDFControls(new string[] { "chkMedicineNA" })]
        public string MedicineNA { get; set; }

        /// <summary>
        /// FlushTube is separate from FeedFlush in the placement section. Both contain Flush, so
        /// match the full field name when editing either.
        /// </summary>
        [FormPDFControls(new string[] { "chkFlushTubeD" })]
        public string FlushTubeD { get; set; }
        [FormPDFControls(new string[] { "chkFlushTubeT" })]
        public string FlushTubeT { get; set; }
        [FormPDFControls(new string[] { "chkFlushTubeTO" })]
        public string FlushTubeTO { get; set; }
        [FormPDFControls(new string[] { "chkFlushTubeNA" })]
        public string FlushTubeNA { get; set; }

        /// <summary>
        /// Syringes topic, in the same four-column layout.
        /// </summary>
        [FormPDFControls(new string[] { "chkSyringesD" })]
        public string SyringesD { get; set; }
        [FormPDFControls(new string[] { "chkSyringesT" })]
        public string SyringesT { get; set; }
        [FormPDFControls(new string[] { "chkSyringesTO" })]
        public string SyringesTO { get; set; }
        [FormPDFControls(new string[] { "chkSyringesNA" })]
        public string SyringesNA { get; set; }

        /// <summary>
        /// Bathing topic, four columns with their own fields.
        /// </summary>
        [FormPDFControls(new string[] { "chkBathingD" })]
        public string BathingD { get; set; }
        [FormPDFControls(new string[] { "chkBathingT" })]
        public string BathingT { get; set; }
        [FormPDFControls(new string[] { "chkBathingTO" })]
        public string BathingTO { get; set; }
        [FormPDFControls(new string[] { "chkBathingNA" })]
        public string BathingNA { get; set; }

        /// <summary>
        /// Oral topic; OralD through OralNA map to fields that add chk in front of each name.
        /// </summary>
        [FormPDFControls(new string[] { "chkOralD" })]
        public string OralD { get; set; }
        [FormPDFControls(new string[] { "chkOralT" })]
        public string OralT { get; set; }
        [FormPDFControls(new string[] { "chkOralTO" })]
        public string OralTO { get; set; }
        [FormPDFControls(new string[] { "chkOralNA" })]
        public string OralNA { get; set; }

        /// <summary>
        /// Familiarity is the last topic in this region. Its four properties end the block that
        /// began with the lot number.
        /// </summary>
        [FormPDFControls(new string[] { "chkFamiliarityD" })]
        public string FamiliarityD { get; set; }
        [FormPDFControls(new string[] { "chkFamiliarityT" })]
        public string FamiliarityT { get; set; }
        [FormPDFControls(new string[] { "chkFamiliarityTO" })]
        public string FamiliarityTO { get; set; }
        [FormPDFControls(new string[] { "chkFamiliarityNA" })]
        public string FamiliarityNA { get; set; }

        #endregion

        #region Care of gatrostomy tube - LP

        /// <summary>
        /// Gastrostomy tube care topics with no numeric suffix. The balloon retained section below
        /// reuses the same topic names with a 1 suffix, and the low profile section with a 2
        /// suffix, so keep field names in each block to the right suffix.
        /// </summary>
        [FormPDFControls(new string[] { "chkRedFlagD" })]
        public string RedFlagD { get; set; }
        /// <summary>
        /// This D group holds thirteen topics, running from RedFlag to OtherPlease, and the T, TO
        /// and NA groups below repeat the same thirteen in the same order.
        /// </summary>
        [FormPDFControls(new string[] { "chkCleansingD" })]
        public string CleansingD { get; set; }
        [FormPDFControls(new string[] { "chkDressingD" })]
        public string DressingD { get; set; }
        [FormPDFControls(new string[] { "chkCareTubeD" })]
        public string CareTubeD { get; set; }
        /// <summary>
        /// PositionD is a tube topic. Its field chkPositionD does not clash with
        /// chkPatientPositionD in the feeding region, because each attribute carries its whole
        /// field name.
        /// </summary>
        [FormPDFControls(new string[] { "chkPositionD" })]
        public string PositionD { get; set; }
        [FormPDFControls(new string[] { "chkRotationD" })]
        public string RotationD { get; set; }
        /// <summary>
        /// ReplacementD has partners in this section's T, TO and NA groups; neither numbered tube
        /// section declares a Replacement property.
        /// </summary>
        [FormPDFControls(new string[] { "chkReplacementD" })]
        public string ReplacementD { get; set; }
        [FormPDFControls(new string[] { "chkAssessTubeD" })]
        public string AssessTubeD { get; set; }
        [FormPDFControls(new string[] { "chkBlockedTubeD" })]
        public string BlockedTubeD { get; set; }
        /// <summary>
        /// DisplacedD is distinct from DisplacementD in the pH section, even though the names begin
        /// the same way.
        /// </summary>
        [FormPDFControls(new string[] { "chkDisplacedD" })]
        public string DisplacedD { get; set; }
        [FormPDFControls(new string[] { "chkLeakingD" })]
        public string LeakingD { get; set; }
        /// <summary>
        /// BumperD is a D column flag like its neighbours and maps to chkBumperD.
        /// </summary>
        [FormPDFControls(new string[] { "chkBumperD" })]
        public string BumperD { get; set; }
        /// <summary>
        /// OtherPleaseD is a check value only. The text saying what the other item is lives in a
        /// separate property declared after the T group.
        /// </summary>
        [FormPDFControls(new string[] { "chkOtherPleaseD" })]
        public string OtherPleaseD { get; set; }

        /// <summary>
        /// T group of the unsuffixed tube section, with the same thirteen topics in the same order
        /// as D.
        /// </summary>
        [FormPDFControls(new string[] { "chkRedFlagT" })]
        public string RedFlagT { get; set; }
        [FormPDFControls(new string[] { "chkCleansingT" })]
        public string CleansingT { get; set; }
        [FormPDFControls(new string[] { "chkDressingT" })]
        public string DressingT { get; set; }
        [FormPDFControls(new string[] { "chkCareTubeT" })]
        public string CareTubeT { get; set; }
        [FormPDFControls(new string[] { "chkPositionT" })]
        public string PositionT { get; set; }
        /// <summary>
        /// RotationT sits sixth in this group, the same place RotationD holds in the D group.
        /// </summary>
        [FormPDFControls(new string[] { "chkRotationT" })]
        public string RotationT { get; set; }
        [FormPDFControls(new string[] { "chkReplacementT" })]
        public string ReplacementT { get; set; }
        [FormPDFControls(new string[] { "chkAssessTubeT" })]
        public string AssessTubeT { get; set; }
        [FormPDFControls(new string[] { "chkBlockedTubeT" })]
        public string BlockedTubeT { get; set; }
        [FormPDFControls(new string[] { "chkDisplacedT" })]
        public string DisplacedT { get; set; }
        [FormPDFControls(new string[] { "chkLeakingT" })]
        public string LeakingT { get; set; }
        [FormPDFControls(new string[] { "chkBumperT" })]
        public string BumperT { get; set; }
        /// <summary>
        /// OtherPleaseT is the last T property. The free text property that follows belongs to the
        /// section as a whole even though it is declared here.
        /// </summary>
        [FormPDFControls(new string[] { "chkOtherPleaseT" })]
        public string OtherPleaseT { get; set; }
        /// <summary>
        /// Free text for the Other topic of this tube section; it is filled separately from the
        /// OtherPlease check values.
        /// </summary>
        [FormPDFControls(new string[] { "txtOthersEntrostomytube" })]
        public string OtherEntComment { get; set; }

        /// <summary>
        /// TO group resumes after the free text property, again with the thirteen topics in D group
        /// order.
        /// </summary>
        [FormPDFControls(new string[] { "chkRedFlagTO" })]
        public string RedFlagTO { get; set; }
        [FormPDFControls(new string[] { "chkCleansingTO" })]
        public string CleansingTO { get; set; }
        [FormPDFControls(new string[] { "chkDressingTO" })]
        public string DressingTO { get; set; }
        [FormPDFControls(new string[] { "chkCareTubeTO" })]
        public string CareTubeTO { get; set; }
        [FormPDFControls(new string[] { "chkPositionTO" })]
        public string PositionTO { get; set; }
        [FormPDFControls(new string[] { "chkRotationTO" })]
        public string RotationTO { get; set; }
        /// <summary>
        /// ReplacementTO is the TO partner of ReplacementD; like it, this topic exists only in the
        /// unsuffixed tube section.
        /// </summary>
        [FormPDFControls(new string[] { "chkReplacementTO" })]
        public string ReplacementTO { get; set; }
        [FormPDFControls(new string[] { "chkAssessTubeTO" })]
        public string AssessTubeTO { get; set; }
        [FormPDFControls(new string[] { "chkBlockedTubeTO" })]
        public string BlockedTubeTO { get; set; }
        [FormPDFControls(new string[] { "chkDisplacedTO" })]
        public string DisplacedTO { get; set; }
        [FormPDFControls(new string[] { "chkLeakingTO" })]
        public string LeakingTO { get; set; }
        [FormPDFControls(new string[] { "chkBumperTO" })]
        public string BumperTO { get; set; }
        [FormPDFControls(new string[] { "chkOtherPleaseTO" })]
        public string OtherPleaseTO { get; set; }

        /// <summary>
        /// NA group for the unsuffixed tube section.
        /// </summary>
        [FormPDFControls(new string[] { "chkRedFlagNA" })]
        public string RedFlagNA { get; set; }
        [FormPDFControls(new string[] { "chkCleansingNA" })]
        public string CleansingNA { get; set; }
        [FormPDFControls(new string[] { "chkDressingNA" })]
        public string DressingNA { get; set; }
        [FormPDFControls(new string[] { "chkCareTubeNA" })]
        public string CareTubeNA { get; set; }
        [FormPDFControls(new string[] { "chkPositionNA" })]
        public string PositionNA { get; set; }
        [FormPDFControls(new string[] { "chkRotationNA" })]
        public string RotationNA { get; set; }
        [FormPDFControls(new string[] { "chkReplacementNA" })]
        public string ReplacementNA { get; set; }
        [FormPDFControls(new string[] { "chkAssessTubeNA" })]
        public string AssessTubeNA { get; set; }
        [FormPDFControls(new string[] { "chkBlockedTubeNA" })]
        public string BlockedTubeNA { get; set; }
        [FormPDFControls(new string[] { "chkDisplacedNA" })]
        public string DisplacedNA { get; set; }
        [FormPDFControls(new string[] { "chkLeakingNA" })]
        public string LeakingNA { get; set; }
        [FormPDFControls(new string[] { "chkBumperNA" })]
        public string BumperNA { get; set; }
        /// <summary>
        /// OtherPleaseNA ends this tube section, which has 52 check properties, thirteen topics in
        /// four columns, plus one text property.
        /// </summary>
        [FormPDFControls(new string[] { "chkOtherPleaseNA" })]
        public string OtherPleaseNA { get; set; }
        #endregion

        #region balloon retained gastrostomy tube
        /// <summary>
        /// Balloon retained section, where every field and property carries a 1 before the column
        /// suffix. It adds the CheckBalloon, ChangeBalloon and Removal topics and has no
        /// Replacement topic.
        /// </summary>
        [FormPDFControls(new string[] { "chkRedFlag1D" })]
        public string RedFlag1D { get; set; }
        /// <summary>
        /// The D group of the balloon section holds fifteen topics, from RedFlag1 to OtherPlease1.
        /// </summary>
        [FormPDFControls(new string[] { "chkCleansing1D" })]
        public string Cleansing1D { get; set; }
        [FormPDFControls(new string[] { "chkDressing1D" })]
        public string Dressing1D { get; set; }
        [FormPDFControls(new string[] { "chkCareTube1D" })]
        public string CareTube1D { get; set; }
        [FormPDFControls(new string[] { "chkPosition1D" })]
        public string Position1D { get; set; }
        [FormPDFControls(new string[] { "chkRotation1D" })]
        public string Rotation1D { get; set; }
        [FormPDFControls(new string[] { "chkAssessTube1D" })]
        public string AssessTube1D { get; set; }
        [FormPDFControls(new string[] { "chkBlockedTube1D" })]
        public string BlockedTube1D { get; set; }
        [FormPDFControls(new string[] { "chkDisplaced1D" })]
        public string Displaced1D { get; set; }
        [FormPDFControls(new string[] { "chkLeaking1D" })]
        public string Leaking1D { get; set; }
        [FormPDFControls(new string[] { "chkBumper1D" })]
        public string Bumper1D { get; set; }
        /// <summary>
        /// CheckBalloon1D and ChangeBalloon1D share the Balloon part but are separate fields and
        /// separate flags.
        /// </summary>
        [FormPDFControls(new string[] { "chkCheckBalloon1D" })]
        public string CheckBalloon1D { get; set; }
        [FormPDFControls(new string[] { "chkChangeBalloon1D" })]
        public string ChangeBalloon1D { get; set; }
        /// <summary>
        /// Removal1D is the last topic before OtherPlease1D in this group.
        /// </summary>
        [FormPDFControls(new string[] { "chkRemoval1D" })]
        public string Removal1D { get; set; }
        /// <summary>
        /// OtherPlease1D ends the fifteen-topic D group.
        /// </summary>
        [FormPDFControls(new string[] { "chkOtherPlease1D" })]
        public string OtherPlease1D { get; set; }

        /// <summary>
        /// T group for the balloon section, in the D group's order.
        /// </summary>
        [FormPDFControls(new string[] { "chkRedFlag1T" })]
        public string RedFlag1T { get; set; }
        [FormPDFControls(new string[] { "chkCleansing1T" })]
        public string Cleansing1T { get; set; }
        [FormPDFControls(new string[] { "chkDressing1T" })]
        public string Dressing1T { get; set; }
        [FormPDFControls(new string[] { "chkCareTube1T" })]
        public string CareTube1T { get; set; }
        [FormPDFControls(new string[] { "chkPosition1T" })]
        public string Position1T { get; set; }
        [FormPDFControls(new string[] { "chkRotation1T" })]
        public string Rotation1T { get; set; }
        [FormPDFControls(new string[] { "chkAssessTube1T" })]
        public string AssessTube1T { get; set; }
        [FormPDFControls(new string[] { "chkBlockedTube1T" })]
        public string BlockedTube1T { get; set; }
        [FormPDFControls(new string[] { "chkDisplaced1T" })]
        public string Displaced1T { get; set; }
        [FormPDFControls(new string[] { "chkLeaking1T" })]
        public string Leaking1T { get; set; }
        [FormPDFControls(new string[] { "chkBumper1T" })]
        public string Bumper1T { get; set; }
        [FormPDFControls(new string[] { "chkCheckBalloon1T" })]
        public string CheckBalloon1T { get; set; }
        [FormPDFControls(new string[] { "chkChangeBalloon1T" })]
        public string ChangeBalloon1T { get; set; }
        [FormPDFControls(new string[] { "chkRemoval1T" })]
        public string Removal1T { get; set; }
        /// <summary>
        /// OtherPlease1T ends the T group; the free text property for this section is declared
        /// right after it.
        /// </summary>
        [FormPDFControls(new string[] { "chkOtherPlease1T" })]
        public string OtherPlease1T { get; set; }
        /// <summary>
        /// Free text for Other in the balloon retained section, kept apart from the OtherPlease1
        /// check values.
        /// </summary>
        [FormPDFControls(new string[] { "txtOthersBalloonretained" })]
        public string OtherBalonComment { get; set; }

        /// <summary>
        /// TO group for the balloon section.
        /// </summary>
        [FormPDFControls(new string[] { "chkRedFlag1TO" })]
        public string RedFlag1TO { get; set; }
        [FormPDFControls(new string[] { "chkCleansing1TO" })]
        public string Cleansing1TO { get; set; }
        [FormPDFControls(new string[] { "chkDressing1TO" })]
        public string Dressing1TO { get; set; }
        [FormPDFControls(new string[] { "chkCareTube1TO" })]
        public string CareTube1TO { get; set; }
        [FormPDFControls(new string[] { "chkPosition1TO" })]
        public string Position1TO { get; set; }
        [FormPDFControls(new string[] { "chkRotation1TO" })]
        public string Rotation1TO { get; set; }
        [FormPDFControls(new string[] { "chkAssessTube1TO" })]
        public string AssessTube1TO { get; set; }
        [FormPDFControls(new string[] { "chkBlockedTube1TO" })]
        public string BlockedTube1TO { get; set; }
        [FormPDFControls(new string[] { "chkDisplaced1TO" })]
        public string Displaced1TO { get; set; }
        [FormPDFControls(new string[] { "chkLeaking1TO" })]
        public string Leaking1TO { get; set; }
        [FormPDFControls(new string[] { "chkBumper1TO" })]
        public string Bumper1TO { get; set; }
        [FormPDFControls(new string[] { "chkCheckBalloon1TO" })]
        public string CheckBalloon1TO { get; set; }
        [FormPDFControls(new string[] { "chkChangeBalloon1TO" })]
        public string ChangeBalloon1TO { get; set; }
        [FormPDFControls(new string[] { "chkRemoval1TO" })]
        public string Removal1TO { get; set; }
        [FormPDFControls(new string[] { "chkOtherPlease1TO" })]
        public string OtherPlease1TO { get; set; }

        /// <summary>
        /// NA group for the balloon section.
        /// </summary>
        [FormPDFControls(new string[] { "chkRedFlag1NA" })]
        public string RedFlag1NA { get; set; }
        [FormPDFControls(new string[] { "chkCleansing1NA" })]
        public string Cleansing1NA { get; set; }
        [FormPDFControls(new string[] { "chkDressing1NA" })]
        public string Dressing1NA { get; set; }
        [FormPDFControls(new string[] { "chkCareTube1NA" })]
        public string CareTube1NA { get; set; }
        [FormPDFControls(new string[] { "chkPosition1NA" })]
        public string Position1NA { get; set; }
        [FormPDFControls(new string[] { "chkRotation1NA" })]
        public string Rotation1NA { get; set; }
        [FormPDFControls(new string[] { "chkAssessTube1NA" })]
        public string AssessTube1NA { get; set; }
        [FormPDFControls(new string[] { "chkBlockedTube1NA" })]
        public string BlockedTube1NA { get; set; }
        [FormPDFControls(new string[] { "chkDisplaced1NA" })]
        public string Displaced1NA { get; set; }
        [FormPDFControls(new string[] { "chkLeaking1NA" })]
        public string Leaking1NA { get; set; }
        [FormPDFControls(new string[] { "chkBumper1NA" })]
        public string Bumper1NA { get; set; }
        [FormPDFControls(new string[] { "chkCheckBalloon1NA" })]
        public string CheckBalloon1NA { get; set; }
        [FormPDFControls(new string[] { "chkChangeBalloon1NA" })]
        public string ChangeBalloon1NA { get; set; }
        [FormPDFControls(new string[] { "chkRemoval1NA" })]
        public string Removal1NA { get; set; }
        /// <summary>
        /// Closes the balloon section, with 60 check properties, fifteen topics in four columns,
        /// plus one text property.
        /// </summary>
        [FormPDFControls(new string[] { "chkOtherPlease1NA" })]
        public string OtherPlease1NA { get; set; }
        #endregion

        #region low profile gastrostomy tube
        /// <summary>
        /// Low profile section, with a 2 before the column suffix. It has the balloon topics plus
        /// Stoma and CareExtn.
        /// </summary>
        [FormPDFControls(new string[] { "chkRedFlag2D" })]
        public string RedFlag2D { get; set; }
        /// <summary>
        /// Cleansing2D follows RedFlag2D; from here to Removal2D the topics run in the balloon
        /// section's order.
        /// </summary>
        [FormPDFControls(new string[] { "chkCleansing2D" })]
        public string Cleansing2D { get; set; }
        [FormPDFControls(new string[] { "chkDressing2D" })]
        public string Dressing2D { get; set; }
        [FormPDFControls(new string[] { "chkCareTube2D" })]
        public string CareTube2D { get; set; }
        [FormPDFControls(new string[] { "chkPosition2D" })]
        public string Position2D { get; set; }
        [FormPDFControls(new string[] { "chkRotation2D" })]
        public string Rotation2D { get; set; }
        [FormPDFControls(new string[] { "chkAssessTube2D" })]
        public string AssessTube2D { get; set; }
        [FormPDFControls(new string[] { "chkBlockedTube2D" })]
        public string BlockedTube2D { get; set; }
        [FormPDFControls(new string[] { "chkDisplaced2D" })]
        public string Displaced2D { get; set; }
        [FormPDFControls(new string[] { "chkLeaking2D" })]
        public string Leaking2D { get; set; }
        [FormPDFControls(new string[] { "chkBumper2D" })]
        public string Bumper2D { get; set; }
        /// <summary>
        /// CheckBalloon2D and ChangeBalloon2D below are separate from their balloon section
        /// partners with a 1, so marking one section never marks the other.
        /// </summary>
        [FormPDFControls(new string[] { "chkCheckBalloon2D" })]
        public string CheckBalloon2D { get; set; }
        [FormPDFControls(new string[] { "chkChangeBalloon2D" })]
        public string ChangeBalloon2D { get; set; }
        [FormPDFControls(new string[] { "chkRemoval2D" })]
        public string Removal2D { get; set; }
        /// <summary>
        /// Stoma and CareExtn appear only in the 2 series; the sections without a suffix and with
        /// suffix 1 have no matching fields.
        /// </summary>
        [FormPDFControls(new string[] { "chkStoma2D" })]
        public string Stoma2D { get; set; }
        /// <summary>
        /// CareExtn2D keeps its shortened name in the field chkCareExtn2D as well; any rename of
        /// the property must leave the field string as it is.
        /// </summary>
        [FormPDFControls(new string[] { "chkCareExtn2D" })]
        public string CareExtn2D { get; set; }
        /// <summary>
        /// OtherPlease2D ends the D group of seventeen topics, two more than the balloon section.
        /// </summary>
        [FormPDFControls(new string[] { "chkOtherPlease2D" })]
        public string OtherPlease2D { get; set; }

        /// <summary>
        /// T group for the low profile section, in the D group's order.
        /// </summary>
        [FormPDFControls(new string[] { "chkRedFlag2T" })]
        public string RedFlag2T { get; set; }
        [FormPDFControls(new string[] { "chkCleansing2T" })]
        public string Cleansing2T { get; set; }
        [FormPDFControls(new string[] { "chkDressing2T" })]
        public string Dressing2T { get; set; }
        [FormPDFControls(new string[] { "chkCareTube2T" })]
        public string CareTube2T { get; set; }
        [FormPDFControls(new string[] { "chkPosition2T" })]
        public string Position2T { get; set; }
        [FormPDFControls(new string[] { "chkRotation2T" })]
        public string Rotation2T { get; set; }
        [FormPDFControls(new string[] { "chkAssessTube2T" })]
        public string AssessTube2T { get; set; }
        [FormPDFControls(new string[] { "chkBlockedTube2T" })]
        public string BlockedTube2T { get; set; }
        [FormPDFControls(new string[] { "chkDisplaced2T" })]
        public string Displaced2T { get; set; }
        [FormPDFControls(new string[] { "chkLeaking2T" })]
        public string Leaking2T { get; set; }
        [FormPDFControls(new string[] { "chkBumper2T" })]
        public string Bumper2T { get; set; }
        [FormPDFControls(new string[] { "chkCheckBalloon2T" })]
        public string CheckBalloon2T { get; set; }
        [FormPDFControls(new string[] { "chkChangeBalloon2T" })]
        public string ChangeBalloon2T { get; set; }
        [FormPDFControls(new string[] { "chkRemoval2T" })]
        public string Removal2T { get; set; }
        [FormPDFControls(new string[] { "chkStoma2T" })]
        public string Stoma2T { get; set; }
        [FormPDFControls(new string[] { "chkCareExtn2T" })]
        public string CareExtn2T { get; set; }
        /// <summary>
        /// OtherPlease2T ends the T group; the free text property for this section follows it.
        /// </summary>
        [FormPDFControls(new string[] { "chkOtherPlease2T" })]
        public string OtherPlease2T { get; set; }
        /// <summary>
        /// Free text for Other in the low profile section. Its field name differs in pattern from
        /// the other two Other text fields, so copy it exactly.
        /// </summary>
        [FormPDFControls(new string[] { "txtOthersLPBalloonretained" })]
        public string OtherLPBalonComment { get; set; }

        /// <summary>
        /// TO group for the low profile section.
        /// </summary>
        [FormPDFControls(new string[] { "chkRedFlag2TO" })]
        public string RedFlag2TO { get; set; }
        [FormPDFControls(new string[] { "chkCleansing2TO" })]
        public string Cleansing2TO { get; set; }
        [FormPDFControls(new string[] { "chkDressing2TO" })]
        public string Dressing2TO { get; set; }
        [FormPDFControls(new string[] { "chkCareTube2TO" })]
        public string CareTube2TO { get; set; }
        [FormPDFControls(new string[] { "chkPosition2TO" })]
        public string Position2TO { get; set; }
        [FormPDFControls(new string[] { "chkRotation2TO" })]
        public string Rotation2TO { get; set; }
        [FormPDFControls(new string[] { "chkAssessTube2TO" })]
        public string AssessTube2TO { get; set; }
        [FormPDFControls(new string[] { "chkBlockedTube2TO" })]
        public string BlockedTube2TO { get; set; }
        [FormPDFControls(new string[] { "chkDisplaced2TO" })]
        public string Displaced2TO { get; set; }
        [FormPDFControls(new string[] { "chkLeaking2TO" })]
        public string Leaking2TO { get; set; }
        [FormPDFControls(new string[] { "chkBumper2TO" })]
        public string Bumper2TO { get; set; }
        [FormPDFControls(new string[] { "chkCheckBalloon2TO" })]
        public string CheckBalloon2TO { get; set; }
        [FormPDFControls(new string[] { "chkChangeBalloon2TO" })]
        public string ChangeBalloon2TO { get; set; }
        [FormPDFControls(new string[] { "chkRemoval2TO" })]
        public string Removal2TO { get; set; }
        [FormPDFControls(new string[] { "chkStoma2TO" })]
        public string Stoma2TO { get; set; }
        [FormPDFControls(new string[] { "chkCareExtn2TO" })]
        public string CareExtn2TO { get; set; }
        [FormPDFControls(new string[] { "chkOtherPlease2TO" })]
        public string OtherPlease2TO { get; set; }

        /// <summary>
        /// NA group for the low profile section.
        /// </summary>
        [FormPDFControls(new string[] { "chkRedFlag2NA" })]
        public string RedFlag2NA { get; set; }
        [FormPDFControls(new string[] { "chkCleansing2NA" })]
        public string Cleansing2NA { get; set; }
        [FormPDFControls(new string[] { "chkDressing2NA" })]
        public string Dressing2NA { get; set; }
        [FormPDFControls(new string[] { "chkCareTube2NA" })]
        public string CareTube2NA { get; set; }
        [FormPDFControls(new string[] { "chkPosition2NA" })]
        public string Position2NA { get; set; }
        [FormPDFControls(new string[] { "chkRotation2NA" })]
        public string Rotation2NA { get; set; }
        [FormPDFControls(new string[] { "chkAssessTube2NA" })]
        public string AssessTube2NA { get; set; }
        [FormPDFControls(new string[] { "chkBlockedTube2NA" })]
        public string BlockedTube2NA { get; set; }
        [FormPDFControls(new string[] { "chkDisplaced2NA" })]
        public string Displaced2NA { get; set; }
        [FormPDFControls(new string[] { "chkLeaking2NA" })]
        public string Leaking2NA { get; set; }
        [FormPDFControls(new string[] { "chkBumper2NA" })]
        public string Bumper2NA { get; set; }
        [FormPDFControls(new string[] { "chkCheckBalloon2NA" })]
        public string CheckBalloon2NA { get; set; }
        [FormPDFControls(new string[] { "chkChangeBalloon2NA" })]
        public string ChangeBalloon2NA { get; set; }
        [FormPDFControls(new string[] { "chkRemoval2NA" })]
        public string Removal2NA { get; set; }
        [FormPDFControls(new string[] { "chkStoma2NA" })]
        public string Stoma2NA { get; set; }
        [FormPDFControls(new string[] { "chkCareExtn2NA" })]
        public string CareExtn2NA { get; set; }
        /// <summary>
        /// Closes the low profile section, with 68 check properties, seventeen topics in four
        /// columns, plus one text property.
        /// </summary>
        [FormPDFControls(new string[] { "chkOtherPlease2NA" })]
        public string OtherPlease2NA { get; set; }
        #endregion

        #region check placement of gastrostomy tube
        /// <summary>
        /// Placement check topics, in the same four-column layout with no numeric suffix.
        /// </summary>
        [FormPDFControls(new string[] { "chkLengthVisibleD" })]
        public string LengthVisibleD { get; set; }
        /// <summary>
        /// InitialInsertD is the second of seven placement topics in this D group, which runs from
        /// LengthVisible to Suspicion.
        /// </summary>
        [FormPDFControls(new string[] { "chkInitialInsertD" })]
        public string InitialInsertD { get; set; }
        [FormPDFControls(new string[] { "chkFeedFlushD" })]
        public string FeedFlushD { get; set; }
        [FormPDFControls(new string[] { "chkBeforeMedicationD" })]
        public string BeforeMedicationD { get; set; }
        /// <summary>
        /// The 24Hr digits are part of the topic name, not a section number like the 1 and 2 in the
        /// tube sections.
        /// </summary>
        [FormPDFControls(new string[] { "chkOnce24HrD" })]
        public string Once24HrD { get; set; }
        [FormPDFControls(new string[] { "chkVomitingD" })]
        public string VomitingD { get; set; }
        /// <summary>
        /// SuspicionD ends the D group for placement checks.
        /// </summary>
        [FormPDFControls(new string[] { "chkSuspicionD" })]
        public string SuspicionD { get; set; }

        /// <summary>
        /// T group for placement checks, same seven topics in the same order.
        /// </summary>
        [FormPDFControls(new string[] { "chkLengthVisibleT" })]
        public string LengthVisibleT { get; set; }
        [FormPDFControls(new string[] { "chkInitialInsertT" })]
        public string InitialInsertT { get; set; }
        [FormPDFControls(new string[] { "chkFeedFlushT" })]
        public string FeedFlushT { get; set; }
        [FormPDFControls(new string[] { "chkBeforeMedicationT" })]
        public string BeforeMedicationT { get; set; }
        [FormPDFControls(new string[] { "chkOnce24HrT" })]
        public string Once24HrT { get; set; }
        [FormPDFControls(new string[] { "chkVomitingT" })]
        public string VomitingT { get; set; }
        [FormPDFControls(new string[] { "chkSuspicionT" })]
        public string SuspicionT { get; set; }

        /// <summary>
        /// TO group for placement checks.
        /// </summary>
        [FormPDFControls(new string[] { "chkLengthVisibleTO" })]
        public string LengthVisibleTO { get; set; }
        [FormPDFControls(new string[] { "chkInitialInsertTO" })]
        public string InitialInsertTO { get; set; }
        [FormPDFControls(new string[] { "chkFeedFlushTO" })]
        public string FeedFlushTO { get; set; }
        [FormPDFControls(new string[] { "chkBeforeMedicationTO" })]
        public string BeforeMedicationTO { get; set; }
        [FormPDFControls(new string[] { "chkOnce24HrTO" })]
        public string Once24HrTO { get; set; }
        [FormPDFControls(new string[] { "chkVomitingTO" })]
        public string VomitingTO { get; set; }
        [FormPDFControls(new string[] { "chkSuspicionTO" })]
        public string SuspicionTO { get; set; }

        /// <summary>
        /// NA group for placement checks.
        /// </summary>
        [FormPDFControls(new string[] { "chkLengthVisibleNA" })]
        public string LengthVisibleNA { get; set; }
        [FormPDFControls(new string[] { "chkInitialInsertNA" })]
        public string InitialInsertNA { get; set; }
        [FormPDFControls(new string[] { "chkFeedFlushNA" })]
        public string FeedFlushNA { get; set; }
        [FormPDFControls(new string[] { "chkBeforeMedicationNA" })]
        public string BeforeMedicationNA { get; set; }
        [FormPDFControls(new string[] { "chkOnce24HrNA" })]
        public string Once24HrNA { get; set; }
        [FormPDFControls(new string[] { "chkVomitingNA" })]
        public string VomitingNA { get; set; }
        /// <summary>
        /// Closes the placement section, seven topics in four columns, 28 properties.
        /// </summary>
        [FormPDFControls(new string[] { "chkSuspicionNA" })]
        public string SuspicionNA { get; set; }
        #endregion

        #region PH procedure for feeding tube
        /// <summary>
        /// pH procedure topics, in the same four-column layout.
        /// </summary>
        [FormPDFControls(new string[] { "chkPHRequiredD" })]
        public string PHRequiredD { get; set; }
        /// <summary>
        /// ReadingConsistD and ReadingOutsideD below share the Reading prefix and are separate
        /// flags with separate fields.
        /// </summary>
        [FormPDFControls(new string[] { "chkReadingConsistD" })]
        public string ReadingConsistD { get; set; }
        [FormPDFControls(new string[] { "chkReadingOutsideD" })]
        public string ReadingOutsideD { get; set; }
        /// <summary>
        /// ActionAspirate and PHAspirate are different topics that both end in Aspirate; match the
        /// whole field name when editing either.
        /// </summary>
        [FormPDFControls(new string[] { "chkActionAspirateD" })]
        public string ActionAspirateD { get; set; }
        [FormPDFControls(new string[] { "chkPHAspirateD" })]
        public string PHAspirateD { get; set; }
        /// <summary>
        /// DisplacementD is a pH procedure topic, distinct from the Displaced topics in the tube
        /// sections.
        /// </summary>
        [FormPDFControls(new string[] { "chkDisplacementD" })]
        public string DisplacementD { get; set; }

        /// <summary>
        /// T group for the pH procedure, same six topics in the same order.
        /// </summary>
        [FormPDFControls(new string[] { "chkPHRequiredT" })]
        public string PHRequiredT { get; set; }
        [FormPDFControls(new string[] { "chkReadingConsistT" })]
        public string ReadingConsistT { get; set; }
        [FormPDFControls(new string[] { "chkReadingOutsideT" })]
        public string ReadingOutsideT { get; set; }
        [FormPDFControls(new string[] { "chkActionAspirateT" })]
        public string ActionAspirateT { get; set; }
        [FormPDFControls(new string[] { "chkPHAspirateT" })]
        public string PHAspirateT { get; set; }
        [FormPDFControls(new string[] { "chkDisplacementT" })]
        public string DisplacementT { get; set; }

        /// <summary>
        /// TO group for the pH procedure.
        /// </summary>
        [FormPDFControls(new string[] { "chkPHRequiredTO" })]
        public string PHRequiredTO { get; set; }
        [FormPDFControls(new string[] { "chkReadingConsistTO" })]
        public string ReadingConsistTO { get; set; }
        [FormPDFControls(new string[] { "chkReadingOutsideTO" })]
        public string ReadingOutsideTO { get; set; }
        [FormPDFControls(new string[] { "chkActionAspirateTO" })]
        public string ActionAspirateTO { get; set; }
        [FormPDFControls(new string[] { "chkPHAspirateTO" })]
        public string PHAspirateTO { get; set; }
        [FormPDFControls(new string[] { "chkDisplacementTO" })]
        public string DisplacementTO { get; set; }

        /// <summary>
        /// NA group for the pH procedure.
        /// </summary>
        [FormPDFControls(new string[] { "chkPHRequiredNA" })]
        public string PHRequiredNA { get; set; }
        [FormPDFControls(new string[] { "chkReadingConsistNA" })]
        public string ReadingConsistNA { get; set; }
        [FormPDFControls(new string[] { "chkReadingOutsideNA" })]
        public string ReadingOutsideNA { get; set; }
        [FormPDFControls(new string[] { "chkActionAspirateNA" })]
        public string ActionAspirateNA { get; set; }
        [FormPDFControls(new string[] { "chkPHAspirateNA" })]
        public string PHAspirateNA { get; set; }
        /// <summary>
        /// Closes the pH section, six topics in four columns, 24 properties.
        /// </summary>
        [FormPDFControls(new string[] { "chkDisplacementNA" })]
        public string DisplacementNA { get; set; }
        #endregion

        #region additional care for NGT
        /// <summary>
        /// NGT care topics. Their field names, such as chkOtherD and chkBlockedD, have no section
        /// marker, so they must not be confused with the OtherPlease or BlockedTube fields in the
        /// tube sections.
        /// </summary>
        [FormPDFControls(new string[] { "chkCareSkinD" })]
        public string CareSkinD { get; set; }
        /// <summary>
        /// SecureTubeD is second in this D group of eight topics, from CareSkin to Other.
        /// </summary>
        [FormPDFControls(new string[] { "chkSecureTubeD" })]
        public string SecureTubeD { get; set; }
        [FormPDFControls(new string[] { "chkCareNasalD" })]
        public string CareNasalD { get; set; }
        /// <summary>
        /// RemoveNasalD and ReplaceNasalD below are separate topics; their fields differ only in
        /// the verb at the start.
        /// </summary>
        [FormPDFControls(new string[] { "chkRemoveNasalD" })]
        public string RemoveNasalD { get; set; }
        [FormPDFControls(new string[] { "chkReplaceNasalD" })]
        public string ReplaceNasalD { get; set; }
        /// <summary>
        /// NGTD is the topic NGT with the D suffix. NGTT, NGTTO and NGTNA follow the same split, so
        /// the column is whatever comes after those three letters.
        /// </summary>
        [FormPDFControls(new string[] { "chkNGTD" })]
        public string NGTD { get; set; }
        [FormPDFControls(new string[] { "chkBlockedD" })]
        public string BlockedD { get; set; }
        /// <summary>
        /// OtherD ends the D group; the free text for this section is declared after the T group.
        /// </summary>
        [FormPDFControls(new string[] { "chkOtherD" })]
        public string OtherD { get; set; }

        /// <summary>
        /// T group for NGT care, same eight topics in the same order.
        /// </summary>
        [FormPDFControls(new string[] { "chkCareSkinT" })]
        public string CareSkinT { get; set; }
        [FormPDFControls(new string[] { "chkSecureTubeT" })]
        public string SecureTubeT { get; set; }
        [FormPDFControls(new string[] { "chkCareNasalT" })]
        public string CareNasalT { get; set; }
        [FormPDFControls(new string[] { "chkRemoveNasalT" })]
        public string RemoveNasalT { get; set; }
        [FormPDFControls(new string[] { "chkReplaceNasalT" })]
        public string ReplaceNasalT { get; set; }
        [FormPDFControls(new string[] { "chkNGTT" })]
        public string NGTT { get; set; }
        [FormPDFControls(new string[] { "chkBlockedT" })]
        public string BlockedT { get; set; }
        /// <summary>
        /// OtherT ends the T group; the free text property follows it.
        /// </summary>
        [FormPDFControls(new string[] { "chkOtherT" })]
        public string OtherT { get; set; }
        /// <summary>
        /// Free text for Other in the NGT care section.
        /// </summary>
        [FormPDFControls(new string[] { "txtOthersAdditionalcare" })]
        public string OtherAddCareComment { get; set; }

        /// <summary>
        /// TO group for NGT care.
        /// </summary>
        [FormPDFControls(new string[] { "chkCareSkinTO" })]
        public string CareSkinTO { get; set; }
        [FormPDFControls(new string[] { "chkSecureTubeTO" })]
        public string SecureTubeTO { get; set; }
        [FormPDFControls(new string[] { "chkCareNasalTO" })]
        public string CareNasalTO { get; set; }
        [FormPDFControls(new string[] { "chkRemoveNasalTO" })]
        public string RemoveNasalTO { get; set; }
        [FormPDFControls(new string[] { "chkReplaceNasalTO" })]
        public string ReplaceNasalTO { get; set; }
        /// <summary>
        /// NGTTO reads as NGT plus TO, bound to chkNGTTO.
        /// </summary>
        [FormPDFControls(new string[] { "chkNGTTO" })]
        public string NGTTO { get; set; }
        [FormPDFControls(new string[] { "chkBlockedTO" })]
        public string BlockedTO { get; set; }
        [FormPDFControls(new string[] { "chkOtherTO" })]
        public string OtherTO { get; set; }

        /// <summary>
        /// NA group for NGT care.
        /// </summary>
        [FormPDFControls(new string[] { "chkCareSkinNA" })]
        public string CareSkinNA { get; set; }
        [FormPDFControls(new string[] { "chkSecureTubeNA" })]
        public string SecureTubeNA { get; set; }
        [FormPDFControls(new string[] { "chkCareNasalNA" })]
        public string CareNasalNA { get; set; }
        [FormPDFControls(new string[] { "chkRemoveNasalNA" })]
        public string RemoveNasalNA { get; set; }
        [FormPDFControls(new string[] { "chkReplaceNasalNA" })]
        public string ReplaceNasalNA { get; set; }
        [FormPDFControls(new string[] { "chkNGTNA" })]
        public string NGTNA { get; set; }
        [FormPDFControls(new string[] { "chkBlockedNA" })]
        public string BlockedNA { get; set; }
        /// <summary>
        /// Closes the NGT care section, eight topics in four columns, 32 properties.
        /// </summary>
        [FormPDFControls(new string[] { "chkOtherNA" })]
        public string OtherNA { get; set; }
        #endregion

        #region instruction for discharge
        /// <summary>
        /// Discharge topics, in the same four-column layout.
        /// </summary>
        [FormPDFControls(new string[] { "chkDischargeD" })]
        public string DischargeD { get; set; }
        /// <summary>
        /// H2H has a digit inside the topic name, and the column suffix still comes last, so H2HTO
        /// is bound to chkH2HTO.
        /// </summary>
        [FormPDFControls(new string[] { "chkH2HD" })]
        public string H2HD { get; set; }
        /// <summary>
        /// OutofHoursD is bound to chkOutofHoursD; the casing of the field string is copied exactly
        /// as written.
        /// </summary>
        [FormPDFControls(new string[] { "chkOutofHoursD" })]
        public string OutofHoursD { get; set; }
        /// <summary>
        /// PrescriptionD ends the D group of four discharge topics.
        /// </summary>
        [FormPDFControls(new string[] { "chkPrescriptionD" })]
        public string PrescriptionD { get; set; }

        /// <summary>
        /// T group for discharge, same four topics in the same order.
        /// </summary>
        [FormPDFControls(new string[] { "chkDischargeT" })]
        public string DischargeT { get; set; }
        [FormPDFControls(new string[] { "chkH2HT" })]
        public string H2HT { get; set; }
        [FormPDFControls(new string[] { "chkOutofHoursT" })]
        public string OutofHoursT { get; set; }
        [FormPDFControls(new string[] { "chkPrescriptionT" })]
        public string PrescriptionT { get; set; }

        /// <summary>
        /// TO group for discharge.
        /// </summary>
        [FormPDFControls(new string[] { "chkDischargeTO" })]
        public string DischargeTO { get; set; }
        [FormPDFControls(new string[] { "chkH2HTO" })]
        public string H2HTO { get; set; }
        [FormPDFControls(new string[] { "chkOutofHoursTO" })]
        public string OutofHoursTO { get; set; }
        [FormPDFControls(new string[] { "chkPrescriptionTO" })]
        public string PrescriptionTO { get; set; }

        /// <summary>
        /// NA group for discharge.
        /// </summary>
        [FormPDFControls(new string[] { "chkDischargeNA" })]
        public string DischargeNA { get; set; }
        [FormPDFControls(new string[] { "chkH2HNA" })]
        public string H2HNA { get; set; }
        [FormPDFControls(new string[] { "chkOutofHoursNA" })]
        public string OutofHoursNA { get; set; }
        /// <summary>
        /// PrescriptionNA ends the last four-column block, sixteen properties for discharge. The
        /// properties after it are text fields and the signature bytes.
        /// </summary>
        [FormPDFControls(new string[] { "chkPrescriptionNA" })]
        public string PrescriptionNA { get; set; }
        #endregion

        #region important suggestion
        /// <summary>
        /// A single free text comment field for the whole record.
        /// </summary>
        [FormPDFControls(new string[] { "txtComments" })]
        public string Comments { get; set; }
        #endregion

        #region Completed by 
        /// <summary>
        /// The name, signature and time of the person completing the form.
        /// </summary>
        [FormPDFControls(new string[] { "txtAnaName" })]
        public string ANAName { get; set; }
        /// <summary>
        /// The only property that is not a string. It holds raw bytes for the field named
        /// btnSignature, so a caller has to place it as content such as an image rather than set it
        /// as text.
        /// </summary>
        [FormPDFControls(new string[] { "btnSignature" })]
        public byte[] ANASignature { get; set; }
        /// <summary>
        /// Stored as a string, so no date format is enforced here. The text goes into the field as
        /// given.
        /// </summary>
        [FormPDFControls(new string[] { "txtDateTime" })]
        public string ANADateTime { get; set; }
        #endregion
    }
}
