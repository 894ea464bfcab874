/*
 * Tests the Word document-variable helpers on a new document. A variable's name and value are
 * stored in a different form from the ones passed in, and are read back in plain form through
 * getStaticVariableValue. Setting an existing name updates it in place, and a missing one reads as
 * "[-1]". Passing false stores an option as given, and the university, template and document types
 * are parsed from their variables' strings.
 */
using NorroRio.Constants;
using Xunit;

namespace NorroRio.Tests
{
    public class DocumentVariablesTests : AddInTest
    {
        [Fact]
        public void VariableIsStoredEncryptedAndReadBackChangedWithoutDuplicate()
        {
            var doc = NewDocument();
            const string name = "_variable_field_Title_Fa";

            Assert.True(DedicatedFunctions.addVariable(doc, name, "عنوان اول"));
            Assert.Equal("عنوان اول", DedicatedFunctions.getStaticVariableValue(doc, name));
            // Word's Variables collection is 1-based, and here the stored name and value differ
            // from the plain ones, so reads must go through the helpers.
            Assert.NotEqual(name, doc.Variables[1].Name);
            Assert.NotEqual("عنوان اول", doc.Variables[1].Value);

            DedicatedFunctions.setORAddStaticVariableValue(doc, name, "عنوان دوم");
            // The count stays at 1 because setting an existing name rewrites that entry instead of
            // adding a second one.
            Assert.Equal(1, doc.Variables.Count);
            Assert.Equal("عنوان دوم", DedicatedFunctions.getStaticVariableValue(doc, name));
            Assert.True(DedicatedFunctions.isStaticVariableExist(doc, name));

            // An absent variable yields the "[-1]" string, not null. With no university variable,
            // getUniversity falls back to Nothing.
            Assert.Equal("[-1]", DedicatedFunctions.getStaticVariableValue(doc, "_variable_field_Author_Fa"));
            Assert.False(DedicatedFunctions.isStaticVariableExist(doc, "_variable_field_Author_Fa"));
            Assert.Equal(Universities.Nothing, DedicatedFunctions.getUniversity(doc));
        }

        [Fact]
        public void LocalOptionIsStoredAsGivenAndTypesAreParsedFromTheirVariables()
        {
            var doc = NewDocument();
            // The trailing false makes the name and value land in the document unchanged, as the
            // next two asserts read straight from the collection.
            DedicatedFunctions.setORAddStaticVariableValue(doc, VariableOptionIDs._variable_option_FootnoteStyle.ToString(), "1", false);
            Assert.Equal(VariableOptionIDs._variable_option_FootnoteStyle.ToString(), doc.Variables[1].Name);
            Assert.Equal("1", doc.Variables[1].Value);
            Assert.Equal("1", DedicatedFunctions.getStaticVariableValue(doc, VariableOptionIDs._variable_option_FootnoteStyle.ToString()));

            DedicatedFunctions.setORAddStaticVariableValue(doc, VariableIdentifierIDs._variable_id_University.ToString(), "1");
            DedicatedFunctions.setORAddStaticVariableValue(doc, VariableTypeIDs._variable_type_Template.ToString(), "1");
            DedicatedFunctions.setORAddStaticVariableValue(doc, VariableTypeIDs._variable_type_Document.ToString(), "not a number");
            // Each getter reads its own variable and parses the string, so "1" gives the member
            // the assertion names.
            Assert.Equal(Universities.AzadUniversityYazd, DedicatedFunctions.getUniversity(doc));
            Assert.Equal(TemplateTypes.UniversityTemplate, DedicatedFunctions.getTemplateType(doc));
            // A value that cannot be parsed as a number gives DocumentTypes.Nothing instead of
            // throwing.
            Assert.Equal(DocumentTypes.Nothing, DedicatedFunctions.getDocumentType(doc));
        }
    }
}
